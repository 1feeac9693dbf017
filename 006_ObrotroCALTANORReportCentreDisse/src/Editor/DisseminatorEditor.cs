/*
 * A modal WinForms dialog that edits one Disseminator: its report format, its dissemination method
 * and that method's arguments. Every public constructor calls CommonInit, which fills the format
 * list and wraps the given disseminator in an adapter whose argument control is shown in the group
 * box. The multi-method constructor adds adapters for the other MailTo methods. Picking another
 * method swaps the current disseminator and its control, carries the chosen format over and raises
 * EditorSelected, which is also raised on Load. OK reads the arguments back, validates them and
 * closes only if they are valid.
 */
using System;
using System.Collections;
using System.Collections.Generic; 
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.ReportCentre.Interface;
using Obrotro.CMI.ReportCentre.Dissemination.MailingTo;
using Obrotro.CMI.ReportCentre.Dissemination.Localisation;

namespace Obrotro.CMI.ReportCentre.Dissemination.Editor {
	/// <summary>
	/// DisseminatorEditor allows to edit a disseminator.
	/// </summary>
	public class DisseminatorEditor : Form {

        #region Data Members

        /// <summary>
        /// The disseminator currently being edited. It is replaced when the user picks another
        /// method, so the Disseminator property returns the last selected one, not necessarily the
        /// one passed in.
        /// </summary>
        private Disseminator m_disseminator;
        /// <summary>
        /// Passed to Method.CreateDisseminator when disseminators are built for the other methods.
        /// </summary>
        private Hashtable m_otherArguments;

        #endregion

        #region Events

        /// <summary>
        /// Raised with the current disseminator's runtime type on Load and whenever the method
        /// selection moves to a different disseminator.
        /// </summary>
        public event EditorSelectedEventHandler EditorSelected {
            add {
                m_editorSelectedEventHandler += value;
            }
            remove {
                m_editorSelectedEventHandler -= value;
            }
        }
        public class EditorSelectedEventArgs : EventArgs {

            private Type m_disseminatorType;

            public Type DisseminatorType {
                get {
                    return m_disseminatorType;
                }
            }

            public EditorSelectedEventArgs(Type disseminatorType) {
                m_disseminatorType = disseminatorType;
            }
        }
        public delegate void EditorSelectedEventHandler(object sender, EditorSelectedEventArgs e);
        /// <summary>
        /// Stays null while nothing is subscribed, so both raise sites check it first.
        /// </summary>
        private EditorSelectedEventHandler m_editorSelectedEventHandler = null;

        #endregion

        #region ListItemAdapter

        /// <summary>
        /// Adapts Disseminator to generate arguments control and behave nicely as a list item.
        /// </summary>
        private class DisseminatorListItemAdapter {

            private Disseminator m_Disseminator;
            private Control m_Control;
            private Control m_Parent;

            public DisseminatorListItemAdapter(Control parent, Disseminator disseminator) {
                m_Parent = parent;
                m_Disseminator = disseminator;
            }

            public Disseminator Disseminator {
                get {
                    return m_Disseminator;
                }
            }

            /// <summary>
            /// Created on first access and then cached, so switching back to a method shows the
            /// same control, still holding whatever the user typed. It is seeded from the
            /// disseminator's stored Arguments.
            /// </summary>
            public Control Control {
                get {
                    if (m_Control == null) {
                        m_Control = m_Disseminator.Method.CreateControl(m_Parent);
                        m_Control.Dock = DockStyle.Fill;
                        (m_Control as IArgumentsControl).Arguments = m_Disseminator.Arguments;
                    } 
                    return m_Control;
                }
            }

            /// <summary>
            /// The combo box calls ToString to get each item's display text.
            /// </summary>
            public override string ToString() {
                return m_Disseminator.Method.LocalisedName;
            }
        }
        #endregion

        #region Initialization

        /// <summary>
        /// Builds the designer layout; each public constructor chains here before CommonInit.
        /// </summary>
        protected DisseminatorEditor() {
            InitializeComponent();
        }

        /// <summary>
        /// Initialize things as much is independent of parameters.
        /// </summary>
        protected void CommonInit(Disseminator disseminator, IReportFormat[] formats, Hashtable otherArguments) {

            // m_disseminator must be set before the format selection below, because setting
            // SelectedItem fires OnFormatChanged, which writes to m_disseminator.
            m_disseminator = disseminator;
            m_otherArguments = otherArguments;

            u_formatComboBox.Items.AddRange(formats);
            // With no stored format, the first entry is chosen, so formats must not be empty or
            // Items[0] throws.
            if (m_disseminator.Format == null) {
                u_formatComboBox.SelectedItem = u_formatComboBox.Items[0];
            } else {
                u_formatComboBox.SelectedItem = m_disseminator.Format;
            }

            DisseminatorListItemAdapter a = new DisseminatorListItemAdapter(this, disseminator);
            // Selecting this adapter fires the method-change handler, but it does nothing because
            // the adapter holds m_disseminator itself. That is why the control is added by hand on
            // the next line.
            u_methodComboBox.Items.Add(a);
            u_methodComboBox.SelectedItem = a;
            u_argumentsGroupBox.Controls.Add(a.Control);
        }

        public DisseminatorEditor(Disseminator disseminator, IReportFormat[] formats, Method method, Hashtable otherArguments) : this() {
            // solo disseminator that can't be changed
            CommonInit(disseminator, formats, otherArguments);

            // Hiding the action panel and shrinking the form by its height leaves the dialog with
            // no way to switch method.
            u_actionPanel.Visible = false;
            this.Height -= u_actionPanel.Height;
        }

        public DisseminatorEditor(Disseminator disseminator, IReportFormat[] formats, Method[] unfilteredMethods, Hashtable otherArguments) : this() {
            // first disseminator and family is displayed
            CommonInit(disseminator, formats, otherArguments);

            // Only MailTo methods are kept from the given list.
            ArrayList methods = new ArrayList(unfilteredMethods.GetLength(0));
            foreach (Method method in unfilteredMethods) {
                if (method is MailTo) {
                    // only mail available for now
                    methods.Add(method);
                }
            }

            Disseminator d;
            foreach (Method method in methods) {
                // This is a reference comparison. The current disseminator's own method gets no
                // second entry, and every other method gets a new disseminator built with the
                // format selected at this moment.
                if (method != disseminator.Method) {
                    // add other in action comboBox
                    d = method.CreateDisseminator((u_formatComboBox.SelectedItem as IReportFormat), m_otherArguments);
                    u_methodComboBox.Items.Add(new DisseminatorListItemAdapter(this, d)); 
                }
            }
        }

        /// <summary>
        /// Uses AvailableMethods.List as the method list.
        /// </summary>
        public DisseminatorEditor(Disseminator disseminator, IReportFormat[] formats, Hashtable otherArguments) : this(disseminator, formats, AvailableMethods.List, otherArguments) {
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Replaces the designer texts for the title, the top description and the group-box
        /// caption.
        /// </summary>
        public void CustomiseLabels(string title, string description, string groupName) {
            Text = title;
            u_topLabel.Text = description;
            u_argumentsGroupBox.Text = groupName;
        }

        #endregion

        #region Properties

        public Disseminator Disseminator {
            get {
                return m_disseminator;
            }
        }

        #endregion

        #region Event handling

        /// <summary>
        /// Switch between action panels with associated command
        /// </summary>
        private void u_methodComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            // It only acts when the selection points to a different disseminator. The group box is
            // cleared first so that Controls[0] is always the current argument control. The format
            // combo's value is copied in, because the other disseminators only received the format
            // that was selected when they were built.
            if (m_disseminator != (u_methodComboBox.SelectedItem as DisseminatorEditor.DisseminatorListItemAdapter).Disseminator) {
                u_argumentsGroupBox.Controls.Clear();

                DisseminatorListItemAdapter dla = u_methodComboBox.SelectedItem as DisseminatorEditor.DisseminatorListItemAdapter;
                m_disseminator = dla.Disseminator;
                m_disseminator.Format = u_formatComboBox.SelectedItem as IReportFormat;
                if (m_editorSelectedEventHandler != null) {
                    m_editorSelectedEventHandler(this, new EditorSelectedEventArgs(m_disseminator.GetType()));
                }
                u_argumentsGroupBox.Controls.Add(dla.Control);
            }
        }
        
        /// <summary>
        /// User hit 'ok', grab arguments and see if they are valid.
        /// </summary>
        private void u_okButton_Click(object sender, EventArgs e) {

            // Relies on the group box holding only the current argument control. If the arguments
            // are invalid, nothing is stored, the dialog stays open and the arguments'
            // ErrorMessage is shown.
            Arguments args = (u_argumentsGroupBox.Controls[0] as IArgumentsControl).Arguments;
            if (args.AreValid) {
                m_disseminator.Arguments = args;
                DialogResult = DialogResult.OK;
                Close();
            } else {
                string caption = LocalisedString.Load("Dissemination_", "$MessageDialogCaption");
                string errorMessage = args.ErrorMessage;
                CtxMessageBox.Show(errorMessage, caption, CtxButton.OK, CtxButton.OK, MessageBoxIcon.Warning);
            }
        }

        private void OnFormatChanged(object sender, EventArgs e) {
            // Only the current disseminator is updated; any other one takes the format when it is
            // selected.
            m_disseminator.Format = u_formatComboBox.SelectedItem as IReportFormat;
        }

        private void DisseminatorEditor_Load(object sender, EventArgs e) {
            // Lets subscribers learn the initial disseminator's type before the form is shown.
            if (m_editorSelectedEventHandler != null) {
                m_editorSelectedEventHandler(this, new EditorSelectedEventArgs(m_disseminator.GetType()));
            }
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DisseminatorEditor));
            this.u_argumentsGroupBox = new System.Windows.Forms.GroupBox();
            this.u_okButton = new System.Windows.Forms.Button();
            this.u_cancelButton = new System.Windows.Forms.Button();
            this.u_formatComboBox = new System.Windows.Forms.ComboBox();
            this.u_methodComboBox = new System.Windows.Forms.ComboBox();
            this.u_formatLabel = new System.Windows.Forms.Label();
            this.u_actionLabel = new System.Windows.Forms.Label();
            this.u_actionPanel = new System.Windows.Forms.Panel();
            this.u_detailsPanel = new System.Windows.Forms.Panel();
            this.u_topPanel = new System.Windows.Forms.Panel();
            this.u_lowerPanel = new System.Windows.Forms.Panel();
            this.u_topLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_actionPanel.SuspendLayout();
            this.u_detailsPanel.SuspendLayout();
            this.u_topPanel.SuspendLayout();
            this.u_lowerPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_argumentsGroupBox
            // 
            this.u_argumentsGroupBox.AccessibleDescription = resources.GetString("u_argumentsGroupBox.AccessibleDescription");
            this.u_argumentsGroupBox.AccessibleName = resources.GetString("u_argumentsGroupBox.AccessibleName");
            this.u_argumentsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_argumentsGroupBox.Anchor")));
            this.u_argumentsGroupBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_argumentsGroupBox.BackgroundImage")));
            this.u_argumentsGroupBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_argumentsGroupBox.Dock")));
            this.u_argumentsGroupBox.Enabled = ((bool)(resources.GetObject("u_argumentsGroupBox.Enabled")));
            this.u_argumentsGroupBox.Font = ((System.Drawing.Font)(resources.GetObject("u_argumentsGroupBox.Font")));
            this.u_argumentsGroupBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_argumentsGroupBox.ImeMode")));
            this.u_argumentsGroupBox.Location = ((System.Drawing.Point)(resources.GetObject("u_argumentsGroupBox.Location")));
            this.u_argumentsGroupBox.Name = "u_argumentsGroupBox";
            this.u_argumentsGroupBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_argumentsGroupBox.RightToLeft")));
            this.u_argumentsGroupBox.Size = ((System.Drawing.Size)(resources.GetObject("u_argumentsGroupBox.Size")));
            this.u_argumentsGroupBox.TabIndex = ((int)(resources.GetObject("u_argumentsGroupBox.TabIndex")));
            this.u_argumentsGroupBox.TabStop = false;
            this.u_argumentsGroupBox.Text = resources.GetString("u_argumentsGroupBox.Text");
            this.u_argumentsGroupBox.Visible = ((bool)(resources.GetObject("u_argumentsGroupBox.Visible")));
            // 
            // u_okButton
            // 
            this.u_okButton.AccessibleDescription = resources.GetString("u_okButton.AccessibleDescription");
            this.u_okButton.AccessibleName = resources.GetString("u_okButton.AccessibleName");
            this.u_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_okButton.Anchor")));
            this.u_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_okButton.BackgroundImage")));
            this.u_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_okButton.Dock")));
            this.u_okButton.Enabled = ((bool)(resources.GetObject("u_okButton.Enabled")));
            this.u_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_okButton.FlatStyle")));
            this.u_okButton.Font = ((System.Drawing.Font)(resources.GetObject("u_okButton.Font")));
            this.u_okButton.Image = ((System.Drawing.Image)(resources.GetObject("u_okButton.Image")));
            this.u_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.ImageAlign")));
            this.u_okButton.ImageIndex = ((int)(resources.GetObject("u_okButton.ImageIndex")));
            this.u_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_okButton.ImeMode")));
            this.u_okButton.Location = ((System.Drawing.Point)(resources.GetObject("u_okButton.Location")));
            this.u_okButton.Name = "u_okButton";
            this.u_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_okButton.RightToLeft")));
            this.u_okButton.Size = ((System.Drawing.Size)(resources.GetObject("u_okButton.Size")));
            this.u_okButton.TabIndex = ((int)(resources.GetObject("u_okButton.TabIndex")));
            this.u_okButton.Text = resources.GetString("u_okButton.Text");
            this.u_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.TextAlign")));
            this.u_okButton.Visible = ((bool)(resources.GetObject("u_okButton.Visible")));
            this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
            // 
            // u_cancelButton
            // 
            this.u_cancelButton.AccessibleDescription = resources.GetString("u_cancelButton.AccessibleDescription");
            this.u_cancelButton.AccessibleName = resources.GetString("u_cancelButton.AccessibleName");
            this.u_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_cancelButton.Anchor")));
            this.u_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.BackgroundImage")));
            this.u_cancelButton.CausesValidation = false;
            this.u_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancelButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_cancelButton.Dock")));
            this.u_cancelButton.Enabled = ((bool)(resources.GetObject("u_cancelButton.Enabled")));
            this.u_cancelButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_cancelButton.FlatStyle")));
            this.u_cancelButton.Font = ((System.Drawing.Font)(resources.GetObject("u_cancelButton.Font")));
            this.u_cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.Image")));
            this.u_cancelButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.ImageAlign")));
            this.u_cancelButton.ImageIndex = ((int)(resources.GetObject("u_cancelButton.ImageIndex")));
            this.u_cancelButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_cancelButton.ImeMode")));
            this.u_cancelButton.Location = ((System.Drawing.Point)(resources.GetObject("u_cancelButton.Location")));
            this.u_cancelButton.Name = "u_cancelButton";
            this.u_cancelButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_cancelButton.RightToLeft")));
            this.u_cancelButton.Size = ((System.Drawing.Size)(resources.GetObject("u_cancelButton.Size")));
            this.u_cancelButton.TabIndex = ((int)(resources.GetObject("u_cancelButton.TabIndex")));
            this.u_cancelButton.Text = resources.GetString("u_cancelButton.Text");
            this.u_cancelButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_cancelButton.TextAlign")));
            this.u_cancelButton.Visible = ((bool)(resources.GetObject("u_cancelButton.Visible")));
            // 
            // u_formatComboBox
            // 
            this.u_formatComboBox.AccessibleDescription = resources.GetString("u_formatComboBox.AccessibleDescription");
            this.u_formatComboBox.AccessibleName = resources.GetString("u_formatComboBox.AccessibleName");
            this.u_formatComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_formatComboBox.Anchor")));
            this.u_formatComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_formatComboBox.BackgroundImage")));
            this.u_formatComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_formatComboBox.Dock")));
            this.u_formatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_formatComboBox.Enabled = ((bool)(resources.GetObject("u_formatComboBox.Enabled")));
            this.u_formatComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_formatComboBox.Font")));
            this.u_formatComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_formatComboBox.ImeMode")));
            this.u_formatComboBox.IntegralHeight = ((bool)(resources.GetObject("u_formatComboBox.IntegralHeight")));
            this.u_formatComboBox.ItemHeight = ((int)(resources.GetObject("u_formatComboBox.ItemHeight")));
            this.u_formatComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_formatComboBox.Location")));
            this.u_formatComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_formatComboBox.MaxDropDownItems")));
            this.u_formatComboBox.MaxLength = ((int)(resources.GetObject("u_formatComboBox.MaxLength")));
            this.u_formatComboBox.Name = "u_formatComboBox";
            this.u_formatComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_formatComboBox.RightToLeft")));
            this.u_formatComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_formatComboBox.Size")));
            this.u_formatComboBox.TabIndex = ((int)(resources.GetObject("u_formatComboBox.TabIndex")));
            this.u_formatComboBox.Text = resources.GetString("u_formatComboBox.Text");
            this.u_formatComboBox.Visible = ((bool)(resources.GetObject("u_formatComboBox.Visible")));
            this.u_formatComboBox.SelectedIndexChanged += new System.EventHandler(this.OnFormatChanged);
            // 
            // u_methodComboBox
            // 
            this.u_methodComboBox.AccessibleDescription = resources.GetString("u_methodComboBox.AccessibleDescription");
            this.u_methodComboBox.AccessibleName = resources.GetString("u_methodComboBox.AccessibleName");
            this.u_methodComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_methodComboBox.Anchor")));
            this.u_methodComboBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_methodComboBox.BackgroundImage")));
            this.u_methodComboBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_methodComboBox.Dock")));
            this.u_methodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_methodComboBox.Enabled = ((bool)(resources.GetObject("u_methodComboBox.Enabled")));
            this.u_methodComboBox.Font = ((System.Drawing.Font)(resources.GetObject("u_methodComboBox.Font")));
            this.u_methodComboBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_methodComboBox.ImeMode")));
            this.u_methodComboBox.IntegralHeight = ((bool)(resources.GetObject("u_methodComboBox.IntegralHeight")));
            this.u_methodComboBox.ItemHeight = ((int)(resources.GetObject("u_methodComboBox.ItemHeight")));
            this.u_methodComboBox.Location = ((System.Drawing.Point)(resources.GetObject("u_methodComboBox.Location")));
            this.u_methodComboBox.MaxDropDownItems = ((int)(resources.GetObject("u_methodComboBox.MaxDropDownItems")));
            this.u_methodComboBox.MaxLength = ((int)(resources.GetObject("u_methodComboBox.MaxLength")));
            this.u_methodComboBox.Name = "u_methodComboBox";
            this.u_methodComboBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_methodComboBox.RightToLeft")));
            this.u_methodComboBox.Size = ((System.Drawing.Size)(resources.GetObject("u_methodComboBox.Size")));
            this.u_methodComboBox.TabIndex = ((int)(resources.GetObject("u_methodComboBox.TabIndex")));
            this.u_methodComboBox.Text = resources.GetString("u_methodComboBox.Text");
            this.u_methodComboBox.Visible = ((bool)(resources.GetObject("u_methodComboBox.Visible")));
            this.u_methodComboBox.SelectedIndexChanged += new System.EventHandler(this.u_methodComboBox_SelectedIndexChanged);
            // 
            // u_formatLabel
            // 
            this.u_formatLabel.AccessibleDescription = resources.GetString("u_formatLabel.AccessibleDescription");
            this.u_formatLabel.AccessibleName = resources.GetString("u_formatLabel.AccessibleName");
            this.u_formatLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_formatLabel.Anchor")));
            this.u_formatLabel.AutoSize = ((bool)(resources.GetObject("u_formatLabel.AutoSize")));
            this.u_formatLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_formatLabel.Dock")));
            this.u_formatLabel.Enabled = ((bool)(resources.GetObject("u_formatLabel.Enabled")));
            this.u_formatLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_formatLabel.Font")));
            this.u_formatLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_formatLabel.Image")));
            this.u_formatLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_formatLabel.ImageAlign")));
            this.u_formatLabel.ImageIndex = ((int)(resources.GetObject("u_formatLabel.ImageIndex")));
            this.u_formatLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_formatLabel.ImeMode")));
            this.u_formatLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_formatLabel.Location")));
            this.u_formatLabel.Name = "u_formatLabel";
            this.u_formatLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_formatLabel.RightToLeft")));
            this.u_formatLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_formatLabel.Size")));
            this.u_formatLabel.TabIndex = ((int)(resources.GetObject("u_formatLabel.TabIndex")));
            this.u_formatLabel.Text = resources.GetString("u_formatLabel.Text");
            this.u_formatLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_formatLabel.TextAlign")));
            this.u_formatLabel.Visible = ((bool)(resources.GetObject("u_formatLabel.Visible")));
            // 
            // u_actionLabel
            // 
            this.u_actionLabel.AccessibleDescription = resources.GetString("u_actionLabel.AccessibleDescription");
            this.u_actionLabel.AccessibleName = resources.GetString("u_actionLabel.AccessibleName");
            this.u_actionLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_actionLabel.Anchor")));
            this.u_actionLabel.AutoSize = ((bool)(resources.GetObject("u_actionLabel.AutoSize")));
            this.u_actionLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_actionLabel.Dock")));
            this.u_actionLabel.Enabled = ((bool)(resources.GetObject("u_actionLabel.Enabled")));
            this.u_actionLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_actionLabel.Font")));
            this.u_actionLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_actionLabel.Image")));
            this.u_actionLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_actionLabel.ImageAlign")));
            this.u_actionLabel.ImageIndex = ((int)(resources.GetObject("u_actionLabel.ImageIndex")));
            this.u_actionLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_actionLabel.ImeMode")));
            this.u_actionLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_actionLabel.Location")));
            this.u_actionLabel.Name = "u_actionLabel";
            this.u_actionLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_actionLabel.RightToLeft")));
            this.u_actionLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_actionLabel.Size")));
            this.u_actionLabel.TabIndex = ((int)(resources.GetObject("u_actionLabel.TabIndex")));
            this.u_actionLabel.Text = resources.GetString("u_actionLabel.Text");
            this.u_actionLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_actionLabel.TextAlign")));
            this.u_actionLabel.Visible = ((bool)(resources.GetObject("u_actionLabel.Visible")));
            // 
            // u_actionPanel
            // 
            this.u_actionPanel.AccessibleDescription = resources.GetString("u_actionPanel.AccessibleDescription");
            this.u_actionPanel.AccessibleName = resources.GetString("u_actionPanel.AccessibleName");
            this.u_actionPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_actionPanel.Anchor")));
            this.u_actionPanel.AutoScroll = ((bool)(resources.GetObject("u_actionPanel.AutoScroll")));
            this.u_actionPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_actionPanel.AutoScrollMargin")));
            this.u_actionPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_actionPanel.AutoScrollMinSize")));
            this.u_actionPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_actionPanel.BackgroundImage")));
            this.u_actionPanel.Controls.Add(this.u_methodComboBox);
            this.u_actionPanel.Controls.Add(this.u_actionLabel);
            this.u_actionPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_actionPanel.Dock")));
            this.u_actionPanel.Enabled = ((bool)(resources.GetObject("u_actionPanel.Enabled")));
            this.u_actionPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_actionPanel.Font")));
            this.u_actionPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_actionPanel.ImeMode")));
            this.u_actionPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_actionPanel.Location")));
            this.u_actionPanel.Name = "u_actionPanel";
            this.u_actionPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_actionPanel.RightToLeft")));
            this.u_actionPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_actionPanel.Size")));
            this.u_actionPanel.TabIndex = ((int)(resources.GetObject("u_actionPanel.TabIndex")));
            this.u_actionPanel.Text = resources.GetString("u_actionPanel.Text");
            this.u_actionPanel.Visible = ((bool)(resources.GetObject("u_actionPanel.Visible")));
            // 
            // u_detailsPanel
            // 
            this.u_detailsPanel.AccessibleDescription = resources.GetString("u_detailsPanel.AccessibleDescription");
            this.u_detailsPanel.AccessibleName = resources.GetString("u_detailsPanel.AccessibleName");
            this.u_detailsPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_detailsPanel.Anchor")));
            this.u_detailsPanel.AutoScroll = ((bool)(resources.GetObject("u_detailsPanel.AutoScroll")));
            this.u_detailsPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_detailsPanel.AutoScrollMargin")));
            this.u_detailsPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_detailsPanel.AutoScrollMinSize")));
            this.u_detailsPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_detailsPanel.BackgroundImage")));
            this.u_detailsPanel.Controls.Add(this.u_argumentsGroupBox);
            this.u_detailsPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_detailsPanel.Dock")));
            this.u_detailsPanel.Enabled = ((bool)(resources.GetObject("u_detailsPanel.Enabled")));
            this.u_detailsPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_detailsPanel.Font")));
            this.u_detailsPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_detailsPanel.ImeMode")));
            this.u_detailsPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_detailsPanel.Location")));
            this.u_detailsPanel.Name = "u_detailsPanel";
            this.u_detailsPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_detailsPanel.RightToLeft")));
            this.u_detailsPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_detailsPanel.Size")));
            this.u_detailsPanel.TabIndex = ((int)(resources.GetObject("u_detailsPanel.TabIndex")));
            this.u_detailsPanel.Text = resources.GetString("u_detailsPanel.Text");
            this.u_detailsPanel.Visible = ((bool)(resources.GetObject("u_detailsPanel.Visible")));
            // 
            // u_topPanel
            // 
            this.u_topPanel.AccessibleDescription = resources.GetString("u_topPanel.AccessibleDescription");
            this.u_topPanel.AccessibleName = resources.GetString("u_topPanel.AccessibleName");
            this.u_topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_topPanel.Anchor")));
            this.u_topPanel.AutoScroll = ((bool)(resources.GetObject("u_topPanel.AutoScroll")));
            this.u_topPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_topPanel.AutoScrollMargin")));
            this.u_topPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_topPanel.AutoScrollMinSize")));
            this.u_topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_topPanel.BackgroundImage")));
            this.u_topPanel.Controls.Add(this.u_topLabel);
            this.u_topPanel.Controls.Add(this.u_formatComboBox);
            this.u_topPanel.Controls.Add(this.u_formatLabel);
            this.u_topPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_topPanel.Dock")));
            this.u_topPanel.Enabled = ((bool)(resources.GetObject("u_topPanel.Enabled")));
            this.u_topPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_topPanel.Font")));
            this.u_topPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_topPanel.ImeMode")));
            this.u_topPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_topPanel.Location")));
            this.u_topPanel.Name = "u_topPanel";
            this.u_topPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_topPanel.RightToLeft")));
            this.u_topPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_topPanel.Size")));
            this.u_topPanel.TabIndex = ((int)(resources.GetObject("u_topPanel.TabIndex")));
            this.u_topPanel.Text = resources.GetString("u_topPanel.Text");
            this.u_topPanel.Visible = ((bool)(resources.GetObject("u_topPanel.Visible")));
            // 
            // u_lowerPanel
            // 
            this.u_lowerPanel.AccessibleDescription = resources.GetString("u_lowerPanel.AccessibleDescription");
            this.u_lowerPanel.AccessibleName = resources.GetString("u_lowerPanel.AccessibleName");
            this.u_lowerPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_lowerPanel.Anchor")));
            this.u_lowerPanel.AutoScroll = ((bool)(resources.GetObject("u_lowerPanel.AutoScroll")));
            this.u_lowerPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_lowerPanel.AutoScrollMargin")));
            this.u_lowerPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_lowerPanel.AutoScrollMinSize")));
            this.u_lowerPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_lowerPanel.BackgroundImage")));
            this.u_lowerPanel.Controls.Add(this.u_okButton);
            this.u_lowerPanel.Controls.Add(this.u_cancelButton);
            this.u_lowerPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_lowerPanel.Dock")));
            this.u_lowerPanel.Enabled = ((bool)(resources.GetObject("u_lowerPanel.Enabled")));
            this.u_lowerPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_lowerPanel.Font")));
            this.u_lowerPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_lowerPanel.ImeMode")));
            this.u_lowerPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_lowerPanel.Location")));
            this.u_lowerPanel.Name = "u_lowerPanel";
            this.u_lowerPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_lowerPanel.RightToLeft")));
            this.u_lowerPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_lowerPanel.Size")));
            this.u_lowerPanel.TabIndex = ((int)(resources.GetObject("u_lowerPanel.TabIndex")));
            this.u_lowerPanel.Text = resources.GetString("u_lowerPanel.Text");
            this.u_lowerPanel.Visible = ((bool)(resources.GetObject("u_lowerPanel.Visible")));
            // 
            // u_topLabel
            // 
            this.u_topLabel.AccessibleDescription = resources.GetString("u_topLabel.AccessibleDescription");
            this.u_topLabel.AccessibleName = resources.GetString("u_topLabel.AccessibleName");
            this.u_topLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_topLabel.Anchor")));
            this.u_topLabel.AutoScroll = ((bool)(resources.GetObject("u_topLabel.AutoScroll")));
            this.u_topLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_topLabel.AutoScrollMargin")));
            this.u_topLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_topLabel.AutoScrollMinSize")));
            this.u_topLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_topLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_topLabel.BackgroundImage")));
            this.u_topLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_topLabel.Dock")));
            this.u_topLabel.Enabled = ((bool)(resources.GetObject("u_topLabel.Enabled")));
            this.u_topLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_topLabel.Font")));
            this.u_topLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_topLabel.ImeMode")));
            this.u_topLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_topLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_topLabel.Location")));
            this.u_topLabel.MultiLine = true;
            this.u_topLabel.Name = "u_topLabel";
            this.u_topLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_topLabel.RightToLeft")));
            this.u_topLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_topLabel.Size")));
            this.u_topLabel.TabIndex = ((int)(resources.GetObject("u_topLabel.TabIndex")));
            this.u_topLabel.TruncatedToolTipText = resources.GetString("u_topLabel.TruncatedToolTipText");
            this.u_topLabel.UnTruncatedToolTipText = resources.GetString("u_topLabel.UnTruncatedToolTipText");
            this.u_topLabel.UText = resources.GetString("u_topLabel.UText");
            this.u_topLabel.Visible = ((bool)(resources.GetObject("u_topLabel.Visible")));
            // 
            // DisseminatorEditor
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.u_cancelButton;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.u_detailsPanel);
            this.Controls.Add(this.u_lowerPanel);
            this.Controls.Add(this.u_actionPanel);
            this.Controls.Add(this.u_topPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.MaximizeBox = false;
            this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
            this.MinimizeBox = false;
            this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
            this.Name = "DisseminatorEditor";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.DisseminatorEditor_Load);
            this.u_actionPanel.ResumeLayout(false);
            this.u_detailsPanel.ResumeLayout(false);
            this.u_topPanel.ResumeLayout(false);
            this.u_lowerPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region Controls

        /// <summary>
        /// Never assigned in InitializeComponent, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components;

        #region Controls

        private Button u_okButton;
        private Button u_cancelButton;
        private ComboBox u_formatComboBox;
        private ComboBox u_methodComboBox;
        /// <summary>
        /// Holds the current method's argument control, which fills it because its Dock is set to
        /// Fill.
        /// </summary>
        private GroupBox u_argumentsGroupBox;
        private Panel u_actionPanel;
        private Label u_formatLabel;
        private Label u_actionLabel;
        private Panel u_detailsPanel;
        private Panel u_topPanel;
        private Panel u_lowerPanel;
        private TLabel u_topLabel;

        #endregion

        #endregion

	}
}
