/*
 * Edits a private working copy of custom active-content tasks and shows it in a single-column
 * list. SetMetricDataTasks clones each task's info into that copy and fills the list. The Add,
 * Edit and Delete buttons open sub-dialogs or remove items, change the copy and redraw the list,
 * while the list selection decides which buttons are enabled and what the summary labels show. The
 * caller reads the result through GetUpdatedMetricDataTasks. Cancel compares the copy with the
 * extension's current tasks and asks for confirmation only when they differ. SetMetricDataTasks
 * must run before Add, Delete or Cancel, since each of them reads m_metricDataTasks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using ICustomTask = Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom.ICustomActiveContentTask;
using CustomTask = Obrotro.CMI.DWExtension.Tasks.ActiveContent.Custom.CustomActiveContentTask;
using Obrotro.CMI.DWExtension.Types;
using Obrotro.CMI.DWExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.DWExtension.Forms
{
    public class ManageCustomMetricDataTasksDialog : Form
    {
        private TLabel u_persistWarningLabel;
        private Label u_customTasksLabel;
        private Button u_addButton;
        private Button u_editButton;
        private Button u_deleteButton;
        private TLabel u_dataTaskSummaryLabel;
        private TLabel u_leftMetricSummaryLabel;
        private TLabel u_rightMetricSummaryLabel;
        private Button u_okButton;
        private Button u_cancelButton;
        private ListView u_customDataTasksListView;
        private ColumnHeader u_taskColumn;

        /// <summary>
        /// The working collection: each list item's Tag points at one of its elements, which lets
        /// Delete and Edit map a row back to its task; it stays null until SetMetricDataTasks is
        /// called.
        /// </summary>
        private CollectionOfIActiveContentTask m_metricDataTasks;

        /// <summary>
        /// These three values are handed unchanged to the New and Edit sub-dialogs; m_extension is
        /// also read by Cancel and by the help handler.
        /// </summary>
        private CollectionOfICmo m_cmos;
        private DWCmiExtension m_extension;
        private object m_context;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Format string loaded in the constructor; SetSummaryTask passes the left counter's
        /// ToString() as its single argument, and m_rightMetricFormat is used the same way for the
        /// right counter.
        /// </summary>
        private String m_leftMetricFormat;
        private ToolTip toolTipLeft;
        private ToolTip toolTipRight;
        private ToolTip toolTipCustomMetric;
        private String m_rightMetricFormat;     


        /// <summary>
        /// Only builds the controls; the public constructor chains to it before storing its
        /// arguments.
        /// </summary>
        private ManageCustomMetricDataTasksDialog()
        {
            InitializeComponent();
        }
        public ManageCustomMetricDataTasksDialog(CollectionOfICmo cmos, DWCmiExtension extension, Object context)
            : this()
        {
            m_cmos = cmos;
            m_extension = extension;
            m_context = context;
            m_leftMetricFormat = LocalisedString.Load( "$CustomMetricFormatLeft" );
            m_rightMetricFormat = LocalisedString.Load( "$CustomMetricFormatRight" );
        }

        /// <summary>
        /// Every element must be an ICustomTask, otherwise originalTask is null and the Clone call
        /// throws; each clone keeps its original TaskPriority.
        /// </summary>
        public void SetMetricDataTasks(CollectionOfIActiveContentTask metricDataTasks)
        {
            // A new collection, so adding or deleting here never touches the caller's collection.
            m_metricDataTasks = new CollectionOfIActiveContentTask();

            // We need to clone the IActiveContentTask objects, so that we don't permanently alter the active profile.

            foreach (IActiveContentTask oItem in metricDataTasks)
            {
                ICustomTask originalTask = oItem as ICustomTask;
                CustomMetricTaskInfo oClonedCustomMetricTask = (CustomMetricTaskInfo)originalTask.CustomTaskInfo.Clone();

                this.m_metricDataTasks.Add(new CustomTask(oClonedCustomMetricTask, originalTask.TaskPriority));
            }

            RefreshView();
        }

        /// <summary>
        /// Returns the working collection itself, so the caller sees every edit made so far.
        /// </summary>
        public CollectionOfIActiveContentTask GetUpdatedMetricDataTasks()
        {
            return m_metricDataTasks;
        }

        /// <summary>
        /// With an empty list no selection event fires, so the buttons are set here; otherwise
        /// selecting the first item raises SelectedIndexChanged, which sets the buttons and the
        /// summary.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            if (u_customDataTasksListView.Items.Count == 0)
            {
                ActiveControl = u_addButton;
                SetTaskButtonStates( true, false, false );
            }
            else
            {
                // allows the initial item to have focus
                u_customDataTasksListView.Items[0].Selected = true;
            }

            base.OnLoad(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Clears and rebuilds every row in collection order, then selects the first row, which
        /// raises SelectedIndexChanged and refreshes the buttons and summary; any earlier selection
        /// is lost.
        /// </summary>
        private void RefreshView()
        {
            u_customDataTasksListView.BeginUpdate();
            u_customDataTasksListView.Items.Clear();

            if (m_metricDataTasks != null)
            {
                if (m_metricDataTasks.Count > 0)
                {
                    foreach (IActiveContentTask oMetricDataTask in m_metricDataTasks)
                    {
                        AddMetricDataTask(oMetricDataTask);
                    }
                }
            }

            // if there are any items now then they all dissapeared when new items added so re add ones if exist
            if (u_customDataTasksListView.Items.Count > 0)
            {
                u_customDataTasksListView.Items[0].Selected = true;
            }

            u_customDataTasksListView.EndUpdate();
        }

        /// <summary>
        /// Row text is "name - left, right": a task named Ratio with counters A and B shows "Ratio
        /// - A, B", with only A it shows "Ratio - A", and with neither it shows "Ratio - ".
        /// </summary>
        private void AddMetricDataTask(IActiveContentTask task)
        {
            ICustomTask oCustomTask = task as ICustomTask;
            String strTask = String.Format("{0} - {1}{2}{3}",
                        oCustomTask.LocalisedName,
                (oCustomTask.CustomTaskInfo.LeftHandCounter == null) ? "" : oCustomTask.CustomTaskInfo.LeftHandCounter.Counter,
                (oCustomTask.CustomTaskInfo.RightHandCounter == null) ? "" : ", ",
                (oCustomTask.CustomTaskInfo.RightHandCounter == null) ? "" : oCustomTask.CustomTaskInfo.RightHandCounter.Counter );


            u_customDataTasksListView.BeginUpdate();

            ListViewItem oItem = u_customDataTasksListView.Items.Add( strTask );

            oItem.Tag = task;

            u_customDataTasksListView.EndUpdate();
        }

        private void SetTaskButtonStates(bool addState, bool editState, bool deleteState)
        {
            u_addButton.Enabled = addState;
            u_editButton.Enabled = editState;
            u_deleteButton.Enabled = deleteState;
        }

        /// <summary>
        /// A null task clears and disables all three labels and blanks their tooltips; a non-null
        /// task must be an ICustomTask with a left-hand counter, whose ToString() is formatted
        /// unconditionally.
        /// </summary>
        private void SetSummaryTask(IActiveContentTask task)
        {
            if (task != null)
            {
                ICustomTask oCustomTask = task as ICustomTask;

                u_dataTaskSummaryLabel.UText = oCustomTask.CustomTaskInfo.TaskName;
                u_dataTaskSummaryLabel.Enabled = true;

                u_leftMetricSummaryLabel.UText = String.Format( m_leftMetricFormat, oCustomTask.CustomTaskInfo.LeftHandCounter.ToString() );
                u_leftMetricSummaryLabel.Enabled = true;

                toolTipCustomMetric.SetToolTip( u_dataTaskSummaryLabel, u_dataTaskSummaryLabel.UText );
                toolTipLeft.SetToolTip( u_leftMetricSummaryLabel, u_leftMetricSummaryLabel.UText );

                // The right-hand counter is optional; when it is absent, the right label is
                // emptied and disabled.
                if (oCustomTask.CustomTaskInfo.RightHandCounter != null)
                {
                    u_rightMetricSummaryLabel.Enabled = true;
                    u_rightMetricSummaryLabel.UText = String.Format( m_rightMetricFormat, oCustomTask.CustomTaskInfo.RightHandCounter.ToString() );
                    toolTipRight.SetToolTip( u_rightMetricSummaryLabel, u_rightMetricSummaryLabel.UText );
                }
                else
                {
                    u_rightMetricSummaryLabel.UText = String.Empty;
                    u_rightMetricSummaryLabel.Enabled = false;
                }
            }
            else
            {
                u_dataTaskSummaryLabel.UText = String.Empty;
                u_dataTaskSummaryLabel.Enabled = false;

                u_leftMetricSummaryLabel.UText = String.Empty;
                u_leftMetricSummaryLabel.Enabled = false;

                u_rightMetricSummaryLabel.UText = String.Empty;
                u_rightMetricSummaryLabel.Enabled = false;

                toolTipCustomMetric.SetToolTip( u_dataTaskSummaryLabel, string.Empty );
                toolTipLeft.SetToolTip( u_leftMetricSummaryLabel, string.Empty );
                toolTipRight.SetToolTip( u_rightMetricSummaryLabel, string.Empty );
            }
        }

        #region UI Members

        /// <summary>
        /// No selection allows only Add, one row enables all three buttons and shows its summary,
        /// and several rows allow only Delete, because Edit works on a single item.
        /// </summary>
        private void u_customDataTasksListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (u_customDataTasksListView.SelectedItems.Count == 0)
            {
                SetTaskButtonStates(true, false, false);
                SetSummaryTask(null);
            }
            else if (u_customDataTasksListView.SelectedItems.Count == 1)
            {
                SetTaskButtonStates(true, true, true);
                SetSummaryTask((IActiveContentTask)u_customDataTasksListView.SelectedItems[0].Tag);
            }
            else
            {
                SetTaskButtonStates(false, false, true);
                SetSummaryTask(null);
            }
        }

        /// <summary>
        /// The working collection is passed in so the sub-dialog can see the tasks that already
        /// exist.
        /// </summary>
        private void u_addButton_Click(object sender, EventArgs e)
        {
            using (NewCustomMetricDataTaskDialog oNewMetricDataTaskDlg = new NewCustomMetricDataTaskDialog(m_cmos, m_extension, m_context))
            {
                oNewMetricDataTaskDlg.SetExistingCustomTasks( m_metricDataTasks );

                if (oNewMetricDataTaskDlg.ShowDialog() == DialogResult.OK)
                {
                    // priority is just next index number, as at this point should only have custom tasks              
                    int iPriority = m_metricDataTasks.Count;

                    CustomTask oNewCustomTask = new CustomTask( oNewMetricDataTaskDlg.GetCustomTaskInfo(), iPriority );

                    m_metricDataTasks.Add( oNewCustomTask );

                    AddMetricDataTask(oNewCustomTask);

                    // Rebuilds the whole list from the collection and selects the first row.
                    RefreshView();
                }
            }
        }

        /// <summary>
        /// Each selected row's task is removed from the collection by reference and its row is
        /// removed, so the list and the collection stay in step.
        /// </summary>
        private void u_deleteButton_Click(object sender, EventArgs e)
        {
            if (u_customDataTasksListView.SelectedItems.Count > 0)
            {
                u_customDataTasksListView.BeginUpdate();
                foreach (ListViewItem oItem in u_customDataTasksListView.SelectedItems)
                {
                    IActiveContentTask oMetricDataTask = oItem.Tag as IActiveContentTask;

                    m_metricDataTasks.Remove(oMetricDataTask);

                    oItem.Remove();
                }
                u_customDataTasksListView.EndUpdate();
            }
            
            u_addButton.Focus();    // it was going back to Ok button, having deleted an item
        }

        /// <summary>
        /// Expects exactly one selected row, which the selection handler ensures by enabling Edit
        /// only then; with none, SelectedItems[0] throws.
        /// </summary>
        private void u_editButton_Click(object sender, EventArgs e)
        {
            ListViewItem oItem = u_customDataTasksListView.SelectedItems[0];
            ICustomTask oCustomTask = oItem.Tag as ICustomTask;

            if (oCustomTask != null)
            {
                using (EditCustomMetricDataTaskDialog oEditMetricDataTaskDlg = new EditCustomMetricDataTaskDialog(m_cmos, m_extension, m_context))
                {
                    oEditMetricDataTaskDlg.SetTaskInfoToEdit( oCustomTask );
                    oEditMetricDataTaskDlg.SetExistingCustomTasks( m_metricDataTasks );

                    if (oEditMetricDataTaskDlg.ShowDialog() == DialogResult.OK)
                    {
                        // Replaces only the task info on the same task object, so its priority and
                        // position in the collection stay unchanged.
                        oCustomTask.CustomTaskInfo = oEditMetricDataTaskDlg.GetCustomTaskInfo();
                    }
                }
                // Runs whether or not the edit was confirmed, so the row text always matches the
                // task.
                RefreshView();
            }
        }

        /// <summary>
        /// The Cancel button's DialogResult is preset to Cancel, so the form closes after this
        /// handler unless it sets None.
        /// </summary>
        private void u_cancelButton_Click(object sender, EventArgs e)
        {
            // due to clone we defined earliuer on load if all custom task items are the same, if so can close as no 
            // changes have been made... however if they are different we need to warn about discarding 

            bool bTaskDifferent = false;

            // Differing counts end the check at once: for example, two working tasks against three
            // in the extension always counts as changed.
            if (m_metricDataTasks.Count != m_extension.CustomActiveContentTasks.Count)
            {
                // can't be the same as they are generic list counts and if different so changes do exist
                bTaskDifferent = true;
            }
            else
            {
                // lets see if the counter names are different, if so it warrants a cancel warning
                for (int iCounter = 0; iCounter < m_metricDataTasks.Count; iCounter++ )
                {
                    // Both collections must hold only ICustomTask elements, otherwise the cast
                    // yields null and this line throws.
                    CustomMetricTaskInfo oMyTaskCustomMetric = (m_metricDataTasks[iCounter] as ICustomTask).CustomTaskInfo;
                    CustomMetricTaskInfo oExtensionTaskCustomMetric = (m_extension.CustomActiveContentTasks[iCounter] as ICustomTask).CustomTaskInfo;

                    if (oMyTaskCustomMetric.Equals( oExtensionTaskCustomMetric ) == false)
                    {
                        bTaskDifferent = true;
                        break;
                    }
                }
            }

            if (bTaskDifferent == true)
            {
                if (MessageBox.Show( LocalisedString.Load( "$EditCustomTasksConfirmCancelText" ),
                    LocalisedString.Load( "$EditCustomTasksConfirmCancelTitle" ), MessageBoxButtons.YesNo ) == DialogResult.Yes)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else
                {
                    // keep the dialog open, the button would otherwise close it
                    DialogResult = DialogResult.None;
                }
            }
            else
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }

        #endregion UI Members

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageCustomMetricDataTasksDialog));
            this.u_customTasksLabel = new System.Windows.Forms.Label();
            this.u_customDataTasksListView = new System.Windows.Forms.ListView();
            this.u_taskColumn = new System.Windows.Forms.ColumnHeader();
            this.u_addButton = new System.Windows.Forms.Button();
            this.u_editButton = new System.Windows.Forms.Button();
            this.u_deleteButton = new System.Windows.Forms.Button();
            this.toolTipCustomMetric = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipLeft = new System.Windows.Forms.ToolTip(this.components);
            this.toolTipRight = new System.Windows.Forms.ToolTip(this.components);
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_rightMetricSummaryLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_leftMetricSummaryLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_dataTaskSummaryLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_persistWarningLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.SuspendLayout();
            // 
            // u_customTasksLabel
            // 
            resources.ApplyResources(this.u_customTasksLabel, "u_customTasksLabel");
            this.u_customTasksLabel.Name = "u_customTasksLabel";
            // 
            // u_customDataTasksListView
            // 
            this.u_customDataTasksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_taskColumn});
            this.u_customDataTasksListView.FullRowSelect = true;
            this.u_customDataTasksListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.u_customDataTasksListView.HideSelection = false;
            resources.ApplyResources(this.u_customDataTasksListView, "u_customDataTasksListView");
            this.u_customDataTasksListView.Name = "u_customDataTasksListView";
            this.u_customDataTasksListView.UseCompatibleStateImageBehavior = false;
            this.u_customDataTasksListView.View = System.Windows.Forms.View.Details;
            this.u_customDataTasksListView.SelectedIndexChanged += new System.EventHandler(this.u_customDataTasksListView_SelectedIndexChanged);
            // 
            // u_taskColumn
            // 
            resources.ApplyResources(this.u_taskColumn, "u_taskColumn");
            // 
            // u_addButton
            // 
            resources.ApplyResources(this.u_addButton, "u_addButton");
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.Click += new System.EventHandler(this.u_addButton_Click);
            // 
            // u_editButton
            // 
            resources.ApplyResources(this.u_editButton, "u_editButton");
            this.u_editButton.Name = "u_editButton";
            this.u_editButton.Click += new System.EventHandler(this.u_editButton_Click);
            // 
            // u_deleteButton
            // 
            resources.ApplyResources(this.u_deleteButton, "u_deleteButton");
            this.u_deleteButton.Name = "u_deleteButton";
            this.u_deleteButton.Click += new System.EventHandler(this.u_deleteButton_Click);
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.u_cancelButton, "u_cancelButton");
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.Click += new System.EventHandler(this.u_cancelButton_Click);
            // 
            // u_okButton
            // 
            this.u_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.u_okButton, "u_okButton");
            this.u_okButton.Name = "u_okButton";
            // 
            // u_rightMetricSummaryLabel
            // 
            this.u_rightMetricSummaryLabel.AccessibleName = null;
            this.u_rightMetricSummaryLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_rightMetricSummaryLabel, "u_rightMetricSummaryLabel");
            this.u_rightMetricSummaryLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_rightMetricSummaryLabel.Name = "u_rightMetricSummaryLabel";
            this.u_rightMetricSummaryLabel.ToolTip = this.toolTipRight;
            this.u_rightMetricSummaryLabel.TruncatedToolTipText = null;
            this.u_rightMetricSummaryLabel.UnTruncatedToolTipText = null;

            // 
            // u_leftMetricSummaryLabel
            // 
            this.u_leftMetricSummaryLabel.AccessibleName = null;
            this.u_leftMetricSummaryLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_leftMetricSummaryLabel, "u_leftMetricSummaryLabel");
            this.u_leftMetricSummaryLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_leftMetricSummaryLabel.Name = "u_leftMetricSummaryLabel";
            this.u_leftMetricSummaryLabel.ToolTip = this.toolTipLeft;
            this.u_leftMetricSummaryLabel.TruncatedToolTipText = null;
            this.u_leftMetricSummaryLabel.UnTruncatedToolTipText = null;

            // 
            // u_dataTaskSummaryLabel
            // 
            this.u_dataTaskSummaryLabel.AccessibleName = null;
            this.u_dataTaskSummaryLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_dataTaskSummaryLabel, "u_dataTaskSummaryLabel");
            this.u_dataTaskSummaryLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_dataTaskSummaryLabel.Name = "u_dataTaskSummaryLabel";
            this.u_dataTaskSummaryLabel.ToolTip = this.toolTipCustomMetric;
            this.u_dataTaskSummaryLabel.TruncatedToolTipText = null;
            this.u_dataTaskSummaryLabel.UnTruncatedToolTipText = null;

            // 
            // u_persistWarningLabel
            // 
            this.u_persistWarningLabel.AccessibleName = null;
            this.u_persistWarningLabel.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this.u_persistWarningLabel, "u_persistWarningLabel");
            this.u_persistWarningLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_persistWarningLabel.MultiLine = true;
            this.u_persistWarningLabel.Name = "u_persistWarningLabel";
            this.u_persistWarningLabel.TruncatedToolTipText = null;
            this.u_persistWarningLabel.UnTruncatedToolTipText = null;
            // 
            // ManageCustomMetricDataTasksDialog
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.u_okButton);
            this.Controls.Add(this.u_cancelButton);
            this.Controls.Add(this.u_rightMetricSummaryLabel);
            this.Controls.Add(this.u_leftMetricSummaryLabel);
            this.Controls.Add(this.u_dataTaskSummaryLabel);
            this.Controls.Add(this.u_deleteButton);
            this.Controls.Add(this.u_editButton);
            this.Controls.Add(this.u_addButton);
            this.Controls.Add(this.u_customDataTasksListView);
            this.Controls.Add(this.u_customTasksLabel);
            this.Controls.Add(this.u_persistWarningLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ManageCustomMetricDataTasksDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ManageCustomMetricDataTasksDialog_HelpRequested);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// m_extension is null when the form was built through the private constructor alone, so
        /// help is shown only when an extension was supplied.
        /// </summary>
        private void ManageCustomMetricDataTasksDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (m_extension != null)
            {
                m_extension.Framework.ShowHelp(DWCmiExtension.GetHelpTopic());
            }

        }

    }
}
