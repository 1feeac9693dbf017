/*
 * Edits two lists of process names held by the farm property model: the virtual IP processes and
 * the virtual loopback processes. CreateBindings copies both model lists into list boxes, and the
 * add, edit and delete buttons change only the list boxes, using QueryUser with one shared
 * text-entry dialog model for input and checks. Each change sets the page's IsDirty and a dirty
 * flag for that list and refreshes that list's count label. PostSyncValidate then copies back only
 * the lists whose flags are set and clears those flags.
 */
namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages
{
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.ServiceManager;
    using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
    using Obrotro.CMI.PSE.Utils;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    [SuppressUTOnField(UTTypes.VerifyAccessibles, "Accessible name intentionally doesn't match", "u_vloopbkProcesses"), SuppressUTOnField(UTTypes.VerifyAccessibles, "Accessible name intentionally doesn't match", "u_vipProcesses")]
    internal class VirtualIPProcessPage : ValidatingPageBase
    {
        /// <summary>
        /// Built anew on each QueryUser call around the shared m_dialogModel, so the title, prompt
        /// and length limit set in the constructor carry over to every prompt.
        /// </summary>
        private CommonUI.Dialogs.TextEntryBox m_dialog;
        private CommonUI.Dialogs.TextEntryBoxModel m_dialogModel;
        /// <summary>
        /// Set by the u_ip* button handlers and cleared by PostSyncValidate after the list box
        /// contents are copied, so a change to the loopback list alone does not rewrite the virtual
        /// IP list.
        /// </summary>
        private bool m_vipProcessesIsDirty;
        /// <summary>
        /// Loopback counterpart of m_vipProcessesIsDirty, set by the u_lb* handlers.
        /// </summary>
        private bool m_vloopbkProcessesIsDirty;
        private IContainer components;
        private GroupBox groupBox1;
        private System.Windows.Forms.ListBox u_vipProcesses;
        private Label label1;
        private System.Windows.Forms.Button u_ipDelete;
        private System.Windows.Forms.Button u_ipEdit;
        private System.Windows.Forms.Button u_ipAdd;
        private GroupBox groupBox2;
        private System.Windows.Forms.Button u_lbDelete;
        private System.Windows.Forms.Button u_lbEdit;
        private System.Windows.Forms.Button u_lbAdd;
        private System.Windows.Forms.ListBox u_vloopbkProcesses;
        private Label label3;
        /// <summary>
        /// Holds the localized dialog titles and error texts that InitializeComponent loads from
        /// resources.
        /// </summary>
        private Core.CommonUI.Controls.StringDictionary u_strings;
        private Obrotro.WinFormsControls.Forms.TLabel u_ipCount;
        private Obrotro.WinFormsControls.Forms.TLabel u_lbCount;

        public VirtualIPProcessPage() : base("PSE:VIP:Process")
        {
            this.InitializeComponent();
            // Has to run after InitializeComponent, because only then does u_strings contain the
            // title and prompt texts.
            this.m_dialogModel = new CommonUI.Dialogs.TextEntryBoxModel(this.u_strings["VipProcessNameTitle"], this.u_strings["VipProcessName"], string.Empty, true);
            // Limits each entered process name to 260 characters.
            this.m_dialogModel.MaxLength = 260;
        }

        /// <summary>
        /// Throws on a null model, hides the page when farm settings cannot be edited, and
        /// otherwise shows it only where the virtual IP feature is supported. The casts throw if
        /// the model lacks those interfaces.
        /// </summary>
        public override bool CanIncludePage(Interfaces.IDataModel dataModel)
        {
            if (dataModel == null)
            {
                throw new ArgumentNullException("dataModel");
            }
            if (!((Interfaces.IUseFarmSettings) dataModel).CanEditSettings)
            {
                return false;
            }
            return LicensableFeature.VirtualIPAddress.IsSupportedOn((Interfaces.ISupportEditionChecks) dataModel);
        }

        protected override Core.Classes.Binding.DataSourceBindings CreateBindings()
        {
            // Both list boxes are cleared before filling, so a second call replaces the items
            // instead of adding duplicates. Returning null means there are no declarative
            // bindings, and edits reach the model only through PostSyncValidate.
            FarmPropertyModel dataModel = (FarmPropertyModel) this.DataModel;
            this.u_vipProcesses.Items.Clear();
            foreach (string process in dataModel.VirtualIPProcesses)
            {
                this.u_vipProcesses.Items.Add(process);
            }
            this.u_vloopbkProcesses.Items.Clear();
            foreach (string loopbackProcess in dataModel.VirtualLoopbackProcesses)
            {
                this.u_vloopbkProcesses.Items.Add(loopbackProcess);
            }
            UpdateCount(this.u_vipProcesses, this.u_ipCount);
            UpdateCount(this.u_vloopbkProcesses, this.u_lbCount);
            return null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(VirtualIPProcessPage));
            this.groupBox1 = new GroupBox();
            this.u_ipCount = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ipDelete = new System.Windows.Forms.Button();
            this.u_ipEdit = new System.Windows.Forms.Button();
            this.u_ipAdd = new System.Windows.Forms.Button();
            this.u_vipProcesses = new System.Windows.Forms.ListBox();
            this.label1 = new Label();
            this.groupBox2 = new GroupBox();
            this.u_lbCount = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_lbDelete = new System.Windows.Forms.Button();
            this.u_lbEdit = new System.Windows.Forms.Button();
            this.u_lbAdd = new System.Windows.Forms.Button();
            this.u_vloopbkProcesses = new System.Windows.Forms.ListBox();
            this.label3 = new Label();
            this.u_strings = new Core.CommonUI.Controls.StringDictionary();
            ((ISupportInitialize) this.errorProvider).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            base.SuspendLayout();
            manager.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.u_ipCount);
            this.groupBox1.Controls.Add(this.u_ipDelete);
            this.groupBox1.Controls.Add(this.u_ipEdit);
            this.groupBox1.Controls.Add(this.u_ipAdd);
            this.groupBox1.Controls.Add(this.u_vipProcesses);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            this.u_ipCount.AccessibleName = null;
            this.u_ipCount.BackColor = SystemColors.Control;
            this.u_ipCount.LinkArea = new LinkArea(0, 0);
            manager.ApplyResources(this.u_ipCount, "u_ipCount");
            this.u_ipCount.Name = "u_ipCount";
            this.u_ipCount.TruncatedToolTipText = null;
            this.u_ipCount.UnTruncatedToolTipText = null;
            manager.ApplyResources(this.u_ipDelete, "u_ipDelete");
            this.u_ipDelete.Name = "u_ipDelete";
            this.u_ipDelete.UseVisualStyleBackColor = true;
            this.u_ipDelete.Click += new EventHandler(this.IPDelete_Click);
            manager.ApplyResources(this.u_ipEdit, "u_ipEdit");
            this.u_ipEdit.Name = "u_ipEdit";
            this.u_ipEdit.UseVisualStyleBackColor = true;
            this.u_ipEdit.Click += new EventHandler(this.IPEdit_Click);
            manager.ApplyResources(this.u_ipAdd, "u_ipAdd");
            this.u_ipAdd.Name = "u_ipAdd";
            this.u_ipAdd.UseVisualStyleBackColor = true;
            this.u_ipAdd.Click += new EventHandler(this.IPAdd_Click);
            manager.ApplyResources(this.u_vipProcesses, "u_vipProcesses");
            this.u_vipProcesses.FormattingEnabled = true;
            this.u_vipProcesses.Name = "u_vipProcesses";
            this.u_vipProcesses.SelectedIndexChanged += new EventHandler(this.u_ipProcesses_SelectedIndexChanged);
            manager.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            manager.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.u_lbCount);
            this.groupBox2.Controls.Add(this.u_lbDelete);
            this.groupBox2.Controls.Add(this.u_lbEdit);
            this.groupBox2.Controls.Add(this.u_lbAdd);
            this.groupBox2.Controls.Add(this.u_vloopbkProcesses);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.u_lbCount.AccessibleName = null;
            this.u_lbCount.BackColor = SystemColors.Control;
            manager.ApplyResources(this.u_lbCount, "u_lbCount");
            this.u_lbCount.LinkArea = new LinkArea(0, 0);
            this.u_lbCount.Name = "u_lbCount";
            this.u_lbCount.TruncatedToolTipText = null;
            this.u_lbCount.UnTruncatedToolTipText = null;
            manager.ApplyResources(this.u_lbDelete, "u_lbDelete");
            this.u_lbDelete.Name = "u_lbDelete";
            this.u_lbDelete.UseVisualStyleBackColor = true;
            this.u_lbDelete.Click += new EventHandler(this.LbDelete_Click);
            manager.ApplyResources(this.u_lbEdit, "u_lbEdit");
            this.u_lbEdit.Name = "u_lbEdit";
            this.u_lbEdit.UseVisualStyleBackColor = true;
            this.u_lbEdit.Click += new EventHandler(this.LbEdit_Click);
            manager.ApplyResources(this.u_lbAdd, "u_lbAdd");
            this.u_lbAdd.Name = "u_lbAdd";
            this.u_lbAdd.UseVisualStyleBackColor = true;
            this.u_lbAdd.Click += new EventHandler(this.LbAdd_Click);
            manager.ApplyResources(this.u_vloopbkProcesses, "u_vloopbkProcesses");
            this.u_vloopbkProcesses.FormattingEnabled = true;
            this.u_vloopbkProcesses.Name = "u_vloopbkProcesses";
            this.u_vloopbkProcesses.SelectedIndexChanged += new EventHandler(this.u_lbProcesses_SelectedIndexChanged);
            manager.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.u_strings["VipProcessName"] = manager.GetString("VipProcessName");
            this.u_strings["VipProcessNameTitle"] = manager.GetString("VipProcessNameTitle");
            this.u_strings["VipProcessExists"] = manager.GetString("VipProcessExists");
            this.u_strings["VipProcessIllegalChars"] = manager.GetString("VipProcessIllegalChars");
            base.AutoScaleMode = AutoScaleMode.Inherit;
            base.Controls.Add(this.groupBox2);
            base.Controls.Add(this.groupBox1);
            base.Name = "VirtualIPProcessPage";
            manager.ApplyResources(this, "$this");
            ((ISupportInitialize) this.errorProvider).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Runs only when the page is dirty. Each dirty model list is emptied and refilled from its
        /// list box, which keeps the list box order.
        /// </summary>
        protected override bool PostSyncValidate()
        {
            if (base.IsDirty)
            {
                FarmPropertyModel dataModel = (FarmPropertyModel) this.DataModel;
                if (this.m_vipProcessesIsDirty)
                {
                    dataModel.VirtualIPProcesses.Clear();
                    foreach (string process in this.u_vipProcesses.Items)
                    {
                        dataModel.VirtualIPProcesses.Add(process);
                    }
                    this.m_vipProcessesIsDirty = false;
                }
                if (this.m_vloopbkProcessesIsDirty)
                {
                    dataModel.VirtualLoopbackProcesses.Clear();
                    foreach (string loopbackProcess in this.u_vloopbkProcesses.Items)
                    {
                        dataModel.VirtualLoopbackProcesses.Add(loopbackProcess);
                    }
                    this.m_vloopbkProcessesIsDirty = false;
                }
            }
            return base.PostSyncValidate();
        }

        /// <summary>
        /// Add mode: an empty starting text, with index -1 meaning a new item is appended.
        /// </summary>
        private bool QueryUser(ListBox list) => 
            this.QueryUser(list, "", -1);

        /// <summary>
        /// Shows the entry dialog, validates the text and writes it into the list. It returns false
        /// on cancel and true once the list has changed. After each rejected entry it calls itself
        /// again with that text, so the user can correct it or cancel.
        /// </summary>
        private bool QueryUser(ListBox list, string defaultValue, int index)
        {
            this.m_dialog = new CommonUI.Dialogs.TextEntryBox(this.m_dialogModel);
            this.m_dialogModel.Text = defaultValue;
            if (this.m_dialog.Display(this) != DialogResult.OK)
            {
                return false;
            }
            // The duplicate check runs for every add, and for an edit only when the text differs
            // from the starting text other than by case. For example, editing "calc.exe" to
            // "CALC.EXE" skips the check, while editing it to a name already in the list shows the
            // error.
            if (!this.m_dialogModel.Text.Equals(defaultValue, StringComparison.CurrentCultureIgnoreCase) || (index == -1))
            {
                if (list.Items.Contains(this.m_dialogModel.Text))
                {
                    Services.Message.ShowError(this, this.u_strings["VipProcessExists"]);
                    return this.QueryUser(list, this.m_dialogModel.Text, index);
                }
            }
            // Rejects names that contain any of these path or wildcard characters, with the same
            // retry as for duplicates.
            if (0 <= this.m_dialogModel.Text.IndexOfAny(new char[] { '/', '*', '?', '"', '<', '>', '|', ':', '\\' }))
            {
                Services.Message.ShowError(this, this.u_strings["VipProcessIllegalChars"]);
                return this.QueryUser(list, this.m_dialogModel.Text, index);
            }
            // Edit mode replaces the item in place and reselects it, so the item keeps its
            // position.
            if (index != -1)
            {
                list.Items[index] = this.m_dialogModel.Text;
                list.SelectedIndex = index;
                return true;
            }
            // Selecting the new item raises SelectedIndexChanged, which enables the edit and
            // delete buttons for it.
            list.Items.Add(this.m_dialogModel.Text);
            list.SelectedItem = this.m_dialogModel.Text;
            return true;
        }

        /// <summary>
        /// Uses the singular text only for exactly one item. Any other count, including zero, goes
        /// through "$ItemCount" with the number, for example 3 items gives "$ItemCount" formatted
        /// with 3.
        /// </summary>
        private static void UpdateCount(ListBox list, Obrotro.WinFormsControls.Forms.TLabel label)
        {
            label.UText = (list.Items.Count == 1) ? Services.ResString.GetGlobal("$ItemCountSingle") : Services.ResString.GetGlobal("$ItemCount", new object[] { list.Items.Count });
        }

        /// <summary>
        /// The list and count change only if the dialog was accepted, so a cancel leaves the dirty
        /// flags untouched.
        /// </summary>
        private void IPAdd_Click(object sender, EventArgs e)
        {
            if (this.QueryUser(this.u_vipProcesses))
            {
                base.IsDirty = this.m_vipProcessesIsDirty = true;
                UpdateCount(this.u_vipProcesses, this.u_ipCount);
            }
        }

        /// <summary>
        /// Removes the item at SelectedIndex. The selection handler enables this button only while
        /// an item is selected. Focus goes back to the list afterwards.
        /// </summary>
        private void IPDelete_Click(object sender, EventArgs e)
        {
            this.u_vipProcesses.Items.RemoveAt(this.u_vipProcesses.SelectedIndex);
            UpdateCount(this.u_vipProcesses, this.u_ipCount);
            base.IsDirty = this.m_vipProcessesIsDirty = true;
            this.u_vipProcesses.Focus();
        }

        /// <summary>
        /// Starts the dialog with the selected item's text and passes its index, so QueryUser
        /// replaces that item.
        /// </summary>
        private void IPEdit_Click(object sender, EventArgs e)
        {
            if (this.QueryUser(this.u_vipProcesses, this.u_vipProcesses.SelectedItem.ToString(), this.u_vipProcesses.SelectedIndex))
            {
                base.IsDirty = this.m_vipProcessesIsDirty = true;
                UpdateCount(this.u_vipProcesses, this.u_ipCount);
            }
        }

        /// <summary>
        /// Same flow as IPAdd_Click for the loopback list and its own dirty flag.
        /// </summary>
        private void LbAdd_Click(object sender, EventArgs e)
        {
            if (this.QueryUser(this.u_vloopbkProcesses))
            {
                base.IsDirty = this.m_vloopbkProcessesIsDirty = true;
                UpdateCount(this.u_vloopbkProcesses, this.u_lbCount);
            }
        }

        /// <summary>
        /// Loopback counterpart of IPDelete_Click.
        /// </summary>
        private void LbDelete_Click(object sender, EventArgs e)
        {
            this.u_vloopbkProcesses.Items.RemoveAt(this.u_vloopbkProcesses.SelectedIndex);
            UpdateCount(this.u_vloopbkProcesses, this.u_lbCount);
            base.IsDirty = this.m_vloopbkProcessesIsDirty = true;
            this.u_vloopbkProcesses.Focus();
        }

        /// <summary>
        /// Loopback counterpart of IPEdit_Click.
        /// </summary>
        private void LbEdit_Click(object sender, EventArgs e)
        {
            if (this.QueryUser(this.u_vloopbkProcesses, this.u_vloopbkProcesses.SelectedItem.ToString(), this.u_vloopbkProcesses.SelectedIndex))
            {
                base.IsDirty = this.m_vloopbkProcessesIsDirty = true;
                UpdateCount(this.u_vloopbkProcesses, this.u_lbCount);
            }
        }

        /// <summary>
        /// Edit and delete are usable only while an item is selected (SelectedIndex is -1 when
        /// nothing is).
        /// </summary>
        private void u_ipProcesses_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.u_ipEdit.Enabled = this.u_vipProcesses.SelectedIndex >= 0;
            this.u_ipDelete.Enabled = this.u_vipProcesses.SelectedIndex >= 0;
        }

        /// <summary>
        /// Same rule for the loopback list's buttons.
        /// </summary>
        private void u_lbProcesses_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.u_lbEdit.Enabled = this.u_vloopbkProcesses.SelectedIndex >= 0;
            this.u_lbDelete.Enabled = this.u_vloopbkProcesses.SelectedIndex >= 0;
        }
    }
}
