/*
 * Lets the user decide whether a report specification is disseminated and maintain its list of
 * disseminators. The two radio buttons drive UpdateState, which greys out or restores the
 * publishing group and decides whether Next is allowed. PopulateControls rebuilds the list view
 * from SpecContext.Specification.Disseminators. The add, edit and delete handlers change that
 * collection and then update the list, so each list row index matches its collection index.
 * ValidatePage writes the radio choice back to the specification, and m_otherArguments is handed
 * to every disseminator created or edited here.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Obrotro.CMI;
using Obrotro.CMI.ReportCentre;
using Obrotro.CMI.ReportCentre.Dissemination;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.CMI.ReportCentre.Dissemination.Editor;

using Obrotro.WinFormsControls.Forms;
using System.Drawing;

namespace Obrotro.CMI.ReportCentreExtension.UI.Wizard.Pages
{
    /// <summary>
    /// Provides the publishing options wizard page.
    /// </summary>
    internal class PublishingOptions : EditorPage
    {
        #region Constructor

        /// <summary>
        /// Chained from the public constructor, so the designer has already checked the keep radio
        /// button when UpdateState first runs. UpdateState reads only controls, so it can run
        /// before Context is assigned.
        /// </summary>
        private PublishingOptions()
        {
            InitializeComponent();

            // Set initial state of next/finish/cancel buttons
            UpdateState();

        }

        protected override void OnCreateControl()
        {
            base.OnCreateControl ();
            // Sizes the format column to its measured header text plus 20 percent, rounded up. For
            // example, text measuring 50 pixels gives a width of 60.
            u_formatColumnHeader.Width = (int)Math.Ceiling(u_PublishingDetails.CreateGraphics().MeasureString(u_formatColumnHeader.Text, u_PublishingDetails.Font).Width * 1.2);

            // The arguments column takes the width left over, less 4 pixels. For example, a
            // 400-pixel list with 60- and 120-pixel columns gives 216.
            u_argumentsColumnHeader.Width = (u_PublishingDetails.Width - u_formatColumnHeader.Width - u_actionColumnHeader.Width) - 4;
        }

        public PublishingOptions(Context context)
            : this()
        {
            // Context is assigned before m_otherArguments is seeded from SpecContext on the
            // following lines.
            Context = context;
            m_otherArguments = new Hashtable();
            // The report type name is stored under "subject". The same table is passed to
            // CreateDisseminator and to each DisseminatorEditor this page opens.
            m_otherArguments["subject"] = SpecContext.Specification.ReportTypeName;
        }

        #endregion

        #region Protected methods

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Always returns true, so this page never blocks navigation by itself. Whether Next is
        /// enabled is decided in UpdateState instead.
        /// </summary>
        public override bool ValidatePage()
        {
            // Retrieve any page changes.
            SpecContext.Specification.Disseminate = u_publishReportRadioButton.Checked;

            return true;
        }

        /// <summary>
        /// Activates the wizard.
        /// </summary>
        public override void OnWizardActivate()
        {
            // Populate the page with any previous values.
            PopulateControls(false);
        }

        #endregion

        #region Event handlers

        private void PublishingOptions_Load(object sender, System.EventArgs e)
        {
            // populate the controls with appropriate data
            u_publishReportRadioButton.Checked = this.SpecContext.Specification.Disseminate;
            // Both radio buttons are set explicitly. Setting Checked raises CheckedChanged, which
            // calls UpdateState.
            u_keepReportRadioButton.Checked = !this.SpecContext.Specification.Disseminate;
            // A forced rebuild, because the list may hold nothing yet or may hold stale rows.
            PopulateControls(true);
        }

        private void u_formatsListView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Template changes apply to exactly one format row, so any other selection count
            // disables the button.
            u_changeTemplateButton.Enabled = 1 == u_formatsListView.SelectedIndices.Count;
        }

        /// <summary>
        /// Also wired to the Add context menu item.
        /// </summary>
        private void addButton_Click(object sender, System.EventArgs e)
        {
            // create a new disseminator and adjust its settings to a reasonable default
            Disseminator disseminator = AvailableMethods.List[0].CreateDisseminator(SpecContext.Specification.ReportType.DefaultFormat, m_otherArguments);

            // throw it all into an editor form and let the user decide what the final settings should be
            DisseminatorEditor disseminatorEditor = new DisseminatorEditor(disseminator, SpecContext.Specification.ReportType.Formats, m_otherArguments);
            // Lets a chosen mail method trigger the mail configuration checks in
            // editor_EditorSelected while the dialog is open.
            disseminatorEditor.EditorSelected += new DisseminatorEditor.EditorSelectedEventHandler(editor_EditorSelected);
            disseminatorEditor.Text = LocalisedString.Load("ReportCentre_Specification_", "$DisseminationAddTitle");
            // The new disseminator, seeded from the first available method and the report type's
            // default format, is kept only if the dialog returns OK. On cancel it is discarded.
            if (DialogResult.OK == disseminatorEditor.ShowDialog())
            {
                // dissementator has been sucessfully created, add it to the spec and make sure we update the UI
                SpecContext.Specification.Disseminators.Add(disseminatorEditor.Disseminator);
                // Add appends to the collection, so after the rebuild the new entry is the last
                // row. The two lines below depend on that.
                PopulateControls(true);

                // select the newly added item. this is necessary as adding a control does not automatically focus it
                u_PublishingDetails.Items[u_PublishingDetails.Items.Count - 1].Focused = true;
                // Selecting the row raises SelectedIndexChanged, which refreshes the Edit and
                // Delete states through UpdateState.
                u_PublishingDetails.Items[u_PublishingDetails.Items.Count - 1].Selected = true;
            }
            
            // always focus to make keyboard navigation easier
            u_PublishingDetails.Focus();

        }

        /// <summary>
        /// Needs exactly one selected row. UpdateState only enables the button and shows the menu
        /// item in that case.
        /// </summary>
        private void editButton_Click(object sender, System.EventArgs e)
        {
            // The index is saved because PopulateControls clears the list, and the selection with
            // it.
            int iOldSelectedIndex = u_PublishingDetails.SelectedIndices[0];

            // throw the currently selected disseminator into an editor form and let the user change its settings
            DisseminatorEditor disseminatorEditor = new DisseminatorEditor(SpecContext.Specification.Disseminators[u_PublishingDetails.SelectedIndices[0]], SpecContext.Specification.ReportType.Formats, m_otherArguments);
            disseminatorEditor.EditorSelected += new DisseminatorEditor.EditorSelectedEventHandler(editor_EditorSelected);
            disseminatorEditor.Text = LocalisedString.Load("ReportCentre_Specification_", "$DisseminationEditTitle");
            if (DialogResult.OK == disseminatorEditor.ShowDialog())
            {
                // disseminator change was sucessfull, so set the existing disseminator to the new one and then
                // make sure we update the display
                SpecContext.Specification.Disseminators[u_PublishingDetails.SelectedIndices[0]] = disseminatorEditor.Disseminator;
                // The edited disseminator replaces the old one at the same index, so the row count
                // is unchanged.
                PopulateControls(true);
            }

            // select the previously colected item. this is necessary as changing the control does not automatically
            // reselect/refocus it.
            u_PublishingDetails.Items[iOldSelectedIndex].Focused = true;
            // The saved index stays valid because an edit neither adds nor removes rows. The row
            // is reselected even when the dialog was cancelled.
            u_PublishingDetails.Items[iOldSelectedIndex].Selected = true;

            // always focus to make keyboard navigation easier
            u_PublishingDetails.Focus();

        }

        private void editor_EditorSelected(object sender, DisseminatorEditor.EditorSelectedEventArgs e)
        {
            // if its an e-mail disseminator, check that we have configured the e-mail settings
            if (typeof(Obrotro.CMI.ReportCentre.Dissemination.MailingTo.Mailer) == e.DisseminatorType)
            {
                // When mailing is not supported, the user is only warned and the editor dialog
                // stays open.
                if (false == Obrotro.CMI.ReportCentre.Configuration.Mail.MailingSupported)
                {
                    CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Global_", "$MailNotEnabled"), LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"), CtxButton.OK, MessageBoxIcon.Warning);
                }
                else if (null == Obrotro.CMI.ReportCentre.Configuration.Mail.SMTPServer)
                {
                    // Mailing is supported but no SMTP server is set, so the SMTP configuration
                    // dialog opens before the user continues.
                    Obrotro.CMI.ReportCentreExtension.UI.Dialogs.SmtpConfiguration.Configure();
                }

            }
            
        }

        private void u_publishingDetails_SelectedIndexChanged(object sender, EventArgs e)
        {

            // Keeps Edit, Delete and their menu items in step with the selection count.
            UpdateState();

        }

        private void u_deleteButton_Click(object sender, System.EventArgs e)
        {
            // remove new selected item from the spec
            int iOldSelectedIndex = u_PublishingDetails.SelectedIndices[0];
            // The entry is removed from the specification first, and then the row at the same
            // index, so both stay aligned.
            SpecContext.Specification.Disseminators.RemoveAt(u_PublishingDetails.SelectedIndices[0]);
            // SelectedIndices still returns the old row here, because only the specification has
            // changed so far.
            u_PublishingDetails.Items.RemoveAt(u_PublishingDetails.SelectedIndices[0]);

            // select the item previously colected item. this is necessary as changing the control does not automatically
            // reselect/refocus it. we move back one if we were on the last item.
            if (iOldSelectedIndex == u_PublishingDetails.Items.Count)
            {
                // Deleting the last row moves the selection back one. For example, with 3 rows,
                // deleting index 2 leaves a count of 2 and selects index 1. Deleting the only row
                // gives -1, and nothing is selected.
                iOldSelectedIndex--;
            }

            // if theres any items, select one, otherwise the delete button will be disabled
            if (iOldSelectedIndex >= 0)
            {
                u_PublishingDetails.Items[iOldSelectedIndex].Focused = true;
                u_PublishingDetails.Items[iOldSelectedIndex].Selected = true;
            }

            // always focus to make keyboard navigation easier
            u_PublishingDetails.Focus();
            // Called explicitly so that an empty list disables Next, and Edit and Delete are
            // disabled when nothing is selected.
            UpdateState();

        }

        /// <summary>
        /// Reselects and focuses the chosen format row. It changes no specification data.
        /// </summary>
        private void u_changeTemplateButton_Click(object sender, System.EventArgs e)
        {
            // update the selection
            int iNewSelectedIndex = u_formatsListView.SelectedIndices[0];
            u_formatsListView.Items[iNewSelectedIndex].Focused = true;
            u_formatsListView.Items[iNewSelectedIndex].Selected = true;
            u_formatsListView.Focus();

        }

        /// <summary>
        /// Switching between the radios raises CheckedChanged on both buttons, so UpdateState may
        /// run twice. This is harmless because the colour changes only apply on a state change.
        /// </summary>
        private void u_keepReportRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // ensre that the UI is enabled/disabled respecting the radio selection
            UpdateState();
        }

        private void u_publishReportRadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // ensre that the UI is enabled/disabled respecting the radio selection
            UpdateState();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// u_PublishingGroup.Enabled tells which state the UI is in, so the item recolouring only
        /// runs when the radio choice actually changes.
        /// </summary>
        private void UpdateState()
        {
            // enable/disable controls based on if we want to publish
            if (true == u_publishReportRadioButton.Checked)
            {
                // if the UI was previously disabled, reenable it
                if (false == u_PublishingGroup.Enabled)
                {
                    u_PublishingGroup.Enabled = true;
                    u_PublishingDetails.HideSelection = false;
                    foreach (ListViewItem oItem in u_PublishingDetails.Items)
                    {
                        // Each row carries its own colours, set in PopulateControls, so every row
                        // has to be recoloured by hand along with the list.
                        oItem.BackColor = System.Drawing.SystemColors.HighlightText;
                        oItem.ForeColor = System.Drawing.SystemColors.WindowText;
                    }
                    u_PublishingDetails.BackColor = System.Drawing.SystemColors.Window;
                    u_PublishingDetails.ForeColor = System.Drawing.SystemColors.WindowText;
                }

                // enable/disable the next button depending on if we need to set publishing options. this is needed when the
                // UI is enabled/disabled or some option is changed
                EnableNext(0 < u_PublishingDetails.Items.Count);

                // enable/disable the edit and delete buttons as needed
                u_editButton.Enabled = u_EditMenuItem.Visible = (1 == u_PublishingDetails.SelectedIndices.Count);
                // Edit and Remove menu items are hidden, rather than disabled, unless exactly one
                // row is selected.
                u_deleteButton.Enabled = u_RemoveMenuItem.Visible = (1 == u_PublishingDetails.SelectedIndices.Count);

            }
            else
            {
                if (true == u_PublishingGroup.Enabled)
                {
                    u_PublishingGroup.Enabled = false;
                    u_PublishingDetails.HideSelection = true;
                    foreach (ListViewItem oItem in u_PublishingDetails.Items)
                    {
                        oItem.BackColor = SystemColors.Control;
                        oItem.ForeColor = SystemColors.GrayText;
                    }
                    u_PublishingDetails.BackColor = System.Drawing.SystemColors.Control;
                    u_PublishingDetails.ForeColor = System.Drawing.SystemColors.GrayText;
                }

                // When the report is only kept, Next is allowed whether or not any disseminators
                // exist.
                EnableNext(true);
            }
        }

        /// <summary>
        /// Refresh the page controls from the current specification
        /// </summary>
        /// <param name="forceUpdate">Parameter to force update of page information</param>
        private void PopulateControls(bool forceUpdate)
        {
            // only change the controls if forceing an update or the control is uninialozed
            if (true == forceUpdate || 0 == u_PublishingDetails.Items.Count)
            {
                // clear out exising items
                u_PublishingDetails.Items.Clear();
                // populate the publishing list strings 
                foreach (Disseminator disseminator in SpecContext.Specification.Disseminators)
                {
                    // create the list item and add it to the list. we need to manually colour it because we are disabling the listview rather than using Hide Selection.
                    ListViewItem oItem = new ListViewItem(new string[] { disseminator.Format.ToString(), disseminator.Method.ToString(), disseminator.Arguments.ToString() });
                    // New rows take the list's current colours, so a rebuild while the group is
                    // greyed out keeps them greyed out.
                    oItem.BackColor = u_PublishingDetails.BackColor;
                    oItem.ForeColor = u_PublishingDetails.ForeColor;
                    u_PublishingDetails.Items.Add(oItem);
                }

                // make sure all buttons re correctly enabled/disabled
                UpdateState();
            }
        }

        private void RetrieveDataFromControls()
        {
            // Nothing to do
        }

        #endregion

        #region Member fields

        /// <summary>
        /// The argument table shared by every disseminator created or edited on this page. The
        /// constructor seeds it with the "subject" entry.
        /// </summary>
        private Hashtable m_otherArguments;
        private ListView u_formatsListView;
        private Button u_deleteButton;
        private Button u_addButton;
        private Button u_editButton;
        private Button u_changeTemplateButton;
        private ColumnHeader u_formatColumnHeader;
        private ColumnHeader u_actionColumnHeader;
        private ColumnHeader u_argumentsColumnHeader;
        private ColumnHeader u_columnHeader1;
        private ColumnHeader u_columnHeader2;
        private MenuItem u_RemoveMenuItem;
        private Label u_label3;
        private GroupBox u_PublishingGroup;
        private System.Windows.Forms.GroupBox u_FormatsGroup;
        private ListView u_PublishingDetails;
        private RadioButton u_keepReportRadioButton;
        private RadioButton u_publishReportRadioButton;
        private ContextMenu u_ListItemMenu;
        private MenuItem u_AddMenuItem;
        private MenuItem u_EditMenuItem;
        private TLabel u_Label2;

        private IContainer components;


        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PublishingOptions));
            this.u_PublishingDetails = new System.Windows.Forms.ListView();
            this.u_formatColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.u_actionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.u_argumentsColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.u_PublishingGroup = new System.Windows.Forms.GroupBox();
            this.u_Label2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_editButton = new System.Windows.Forms.Button();
            this.u_deleteButton = new System.Windows.Forms.Button();
            this.u_addButton = new System.Windows.Forms.Button();
            this.u_FormatsGroup = new System.Windows.Forms.GroupBox();
            this.u_label3 = new System.Windows.Forms.Label();
            this.u_changeTemplateButton = new System.Windows.Forms.Button();
            this.u_formatsListView = new System.Windows.Forms.ListView();
            this.u_columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.u_columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.u_ListItemMenu = new System.Windows.Forms.ContextMenu();
            this.u_AddMenuItem = new System.Windows.Forms.MenuItem();
            this.u_EditMenuItem = new System.Windows.Forms.MenuItem();
            this.u_RemoveMenuItem = new System.Windows.Forms.MenuItem();
            this.u_keepReportRadioButton = new System.Windows.Forms.RadioButton();
            this.u_publishReportRadioButton = new System.Windows.Forms.RadioButton();
            this.u_PublishingGroup.SuspendLayout();
            this.u_FormatsGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_PublishingDetails
            // 
            this.u_PublishingDetails.AccessibleDescription = resources.GetString("u_PublishingDetails.AccessibleDescription");
            this.u_PublishingDetails.AccessibleName = resources.GetString("u_PublishingDetails.AccessibleName");
            this.u_PublishingDetails.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("u_PublishingDetails.Alignment")));
            this.u_PublishingDetails.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_PublishingDetails.Anchor")));
            this.u_PublishingDetails.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_PublishingDetails.BackgroundImage")));
            this.u_PublishingDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_formatColumnHeader,
            this.u_actionColumnHeader,
            this.u_argumentsColumnHeader});
            this.u_PublishingDetails.ContextMenu = this.u_ListItemMenu;
            this.u_PublishingDetails.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_PublishingDetails.Dock")));
            this.u_PublishingDetails.Enabled = ((bool)(resources.GetObject("u_PublishingDetails.Enabled")));
            this.u_PublishingDetails.Font = ((System.Drawing.Font)(resources.GetObject("u_PublishingDetails.Font")));
            this.u_PublishingDetails.FullRowSelect = true;
            this.u_PublishingDetails.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_PublishingDetails.HideSelection = false;
            this.u_PublishingDetails.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_PublishingDetails.ImeMode")));
            this.u_PublishingDetails.LabelWrap = ((bool)(resources.GetObject("u_PublishingDetails.LabelWrap")));
            this.u_PublishingDetails.Location = ((System.Drawing.Point)(resources.GetObject("u_PublishingDetails.Location")));
            this.u_PublishingDetails.MultiSelect = false;
            this.u_PublishingDetails.Name = "u_PublishingDetails";
            this.u_PublishingDetails.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_PublishingDetails.RightToLeft")));
            this.u_PublishingDetails.Size = ((System.Drawing.Size)(resources.GetObject("u_PublishingDetails.Size")));
            this.u_PublishingDetails.TabIndex = ((int)(resources.GetObject("u_PublishingDetails.TabIndex")));
            this.u_PublishingDetails.Text = resources.GetString("u_PublishingDetails.Text");
            this.u_PublishingDetails.View = System.Windows.Forms.View.Details;
            this.u_PublishingDetails.Visible = ((bool)(resources.GetObject("u_PublishingDetails.Visible")));
            this.u_PublishingDetails.SelectedIndexChanged += new System.EventHandler(this.u_publishingDetails_SelectedIndexChanged);
            // 
            // u_formatColumnHeader
            // 
            this.u_formatColumnHeader.Text = resources.GetString("u_formatColumnHeader.Text");
            this.u_formatColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_formatColumnHeader.TextAlign")));
            this.u_formatColumnHeader.Width = ((int)(resources.GetObject("u_formatColumnHeader.Width")));
            // 
            // u_actionColumnHeader
            // 
            this.u_actionColumnHeader.Text = resources.GetString("u_actionColumnHeader.Text");
            this.u_actionColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_actionColumnHeader.TextAlign")));
            this.u_actionColumnHeader.Width = ((int)(resources.GetObject("u_actionColumnHeader.Width")));
            // 
            // u_argumentsColumnHeader
            // 
            this.u_argumentsColumnHeader.Text = resources.GetString("u_argumentsColumnHeader.Text");
            this.u_argumentsColumnHeader.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_argumentsColumnHeader.TextAlign")));
            this.u_argumentsColumnHeader.Width = ((int)(resources.GetObject("u_argumentsColumnHeader.Width")));
            // 
            // u_PublishingGroup
            // 
            this.u_PublishingGroup.AccessibleDescription = resources.GetString("u_PublishingGroup.AccessibleDescription");
            this.u_PublishingGroup.AccessibleName = resources.GetString("u_PublishingGroup.AccessibleName");
            this.u_PublishingGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_PublishingGroup.Anchor")));
            this.u_PublishingGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_PublishingGroup.BackgroundImage")));
            this.u_PublishingGroup.Controls.Add(this.u_Label2);
            this.u_PublishingGroup.Controls.Add(this.u_editButton);
            this.u_PublishingGroup.Controls.Add(this.u_deleteButton);
            this.u_PublishingGroup.Controls.Add(this.u_addButton);
            this.u_PublishingGroup.Controls.Add(this.u_PublishingDetails);
            this.u_PublishingGroup.Controls.Add(this.u_FormatsGroup);
            this.u_PublishingGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_PublishingGroup.Dock")));
            this.u_PublishingGroup.Enabled = ((bool)(resources.GetObject("u_PublishingGroup.Enabled")));
            this.u_PublishingGroup.Font = ((System.Drawing.Font)(resources.GetObject("u_PublishingGroup.Font")));
            this.u_PublishingGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_PublishingGroup.ImeMode")));
            this.u_PublishingGroup.Location = ((System.Drawing.Point)(resources.GetObject("u_PublishingGroup.Location")));
            this.u_PublishingGroup.Name = "u_PublishingGroup";
            this.u_PublishingGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_PublishingGroup.RightToLeft")));
            this.u_PublishingGroup.Size = ((System.Drawing.Size)(resources.GetObject("u_PublishingGroup.Size")));
            this.u_PublishingGroup.TabIndex = ((int)(resources.GetObject("u_PublishingGroup.TabIndex")));
            this.u_PublishingGroup.TabStop = false;
            this.u_PublishingGroup.Text = resources.GetString("u_PublishingGroup.Text");
            this.u_PublishingGroup.Visible = ((bool)(resources.GetObject("u_PublishingGroup.Visible")));
            // 
            // u_Label2
            // 
            this.u_Label2.AccessibleDescription = resources.GetString("u_Label2.AccessibleDescription");
            this.u_Label2.AccessibleName = resources.GetString("u_Label2.AccessibleName");
            this.u_Label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Label2.Anchor")));
            this.u_Label2.AutoScroll = ((bool)(resources.GetObject("u_Label2.AutoScroll")));
            this.u_Label2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Label2.AutoScrollMargin")));
            this.u_Label2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Label2.AutoScrollMinSize")));
            this.u_Label2.BackColor = System.Drawing.SystemColors.Control;
            this.u_Label2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Label2.BackgroundImage")));
            this.u_Label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Label2.Dock")));
            this.u_Label2.Enabled = ((bool)(resources.GetObject("u_Label2.Enabled")));
            this.u_Label2.Font = ((System.Drawing.Font)(resources.GetObject("u_Label2.Font")));
            this.u_Label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Label2.ImeMode")));
            this.u_Label2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_Label2.Location = ((System.Drawing.Point)(resources.GetObject("u_Label2.Location")));
            this.u_Label2.MultiLine = true;
            this.u_Label2.Name = "u_Label2";
            this.u_Label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Label2.RightToLeft")));
            this.u_Label2.Size = ((System.Drawing.Size)(resources.GetObject("u_Label2.Size")));
            this.u_Label2.TabIndex = ((int)(resources.GetObject("u_Label2.TabIndex")));
            this.u_Label2.TruncatedToolTipText = resources.GetString("u_Label2.TruncatedToolTipText");
            this.u_Label2.UnTruncatedToolTipText = resources.GetString("u_Label2.UnTruncatedToolTipText");
            this.u_Label2.UText = resources.GetString("u_Label2.UText");
            this.u_Label2.Visible = ((bool)(resources.GetObject("u_Label2.Visible")));
            // 
            // u_editButton
            // 
            this.u_editButton.AccessibleDescription = resources.GetString("u_editButton.AccessibleDescription");
            this.u_editButton.AccessibleName = resources.GetString("u_editButton.AccessibleName");
            this.u_editButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_editButton.Anchor")));
            this.u_editButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_editButton.BackgroundImage")));
            this.u_editButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_editButton.Dock")));
            this.u_editButton.Enabled = ((bool)(resources.GetObject("u_editButton.Enabled")));
            this.u_editButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_editButton.FlatStyle")));
            this.u_editButton.Font = ((System.Drawing.Font)(resources.GetObject("u_editButton.Font")));
            this.u_editButton.Image = ((System.Drawing.Image)(resources.GetObject("u_editButton.Image")));
            this.u_editButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_editButton.ImageAlign")));
            this.u_editButton.ImageIndex = ((int)(resources.GetObject("u_editButton.ImageIndex")));
            this.u_editButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_editButton.ImeMode")));
            this.u_editButton.Location = ((System.Drawing.Point)(resources.GetObject("u_editButton.Location")));
            this.u_editButton.Name = "u_editButton";
            this.u_editButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_editButton.RightToLeft")));
            this.u_editButton.Size = ((System.Drawing.Size)(resources.GetObject("u_editButton.Size")));
            this.u_editButton.TabIndex = ((int)(resources.GetObject("u_editButton.TabIndex")));
            this.u_editButton.Text = resources.GetString("u_editButton.Text");
            this.u_editButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_editButton.TextAlign")));
            this.u_editButton.Visible = ((bool)(resources.GetObject("u_editButton.Visible")));
            this.u_editButton.Click += new System.EventHandler(this.editButton_Click);
            // 
            // u_deleteButton
            // 
            this.u_deleteButton.AccessibleDescription = resources.GetString("u_deleteButton.AccessibleDescription");
            this.u_deleteButton.AccessibleName = resources.GetString("u_deleteButton.AccessibleName");
            this.u_deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_deleteButton.Anchor")));
            this.u_deleteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_deleteButton.BackgroundImage")));
            this.u_deleteButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_deleteButton.Dock")));
            this.u_deleteButton.Enabled = ((bool)(resources.GetObject("u_deleteButton.Enabled")));
            this.u_deleteButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_deleteButton.FlatStyle")));
            this.u_deleteButton.Font = ((System.Drawing.Font)(resources.GetObject("u_deleteButton.Font")));
            this.u_deleteButton.Image = ((System.Drawing.Image)(resources.GetObject("u_deleteButton.Image")));
            this.u_deleteButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_deleteButton.ImageAlign")));
            this.u_deleteButton.ImageIndex = ((int)(resources.GetObject("u_deleteButton.ImageIndex")));
            this.u_deleteButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_deleteButton.ImeMode")));
            this.u_deleteButton.Location = ((System.Drawing.Point)(resources.GetObject("u_deleteButton.Location")));
            this.u_deleteButton.Name = "u_deleteButton";
            this.u_deleteButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_deleteButton.RightToLeft")));
            this.u_deleteButton.Size = ((System.Drawing.Size)(resources.GetObject("u_deleteButton.Size")));
            this.u_deleteButton.TabIndex = ((int)(resources.GetObject("u_deleteButton.TabIndex")));
            this.u_deleteButton.Text = resources.GetString("u_deleteButton.Text");
            this.u_deleteButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_deleteButton.TextAlign")));
            this.u_deleteButton.Visible = ((bool)(resources.GetObject("u_deleteButton.Visible")));
            this.u_deleteButton.Click += new System.EventHandler(this.u_deleteButton_Click);
            // 
            // u_addButton
            // 
            this.u_addButton.AccessibleDescription = resources.GetString("u_addButton.AccessibleDescription");
            this.u_addButton.AccessibleName = resources.GetString("u_addButton.AccessibleName");
            this.u_addButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_addButton.Anchor")));
            this.u_addButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_addButton.BackgroundImage")));
            this.u_addButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_addButton.Dock")));
            this.u_addButton.Enabled = ((bool)(resources.GetObject("u_addButton.Enabled")));
            this.u_addButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_addButton.FlatStyle")));
            this.u_addButton.Font = ((System.Drawing.Font)(resources.GetObject("u_addButton.Font")));
            this.u_addButton.Image = ((System.Drawing.Image)(resources.GetObject("u_addButton.Image")));
            this.u_addButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_addButton.ImageAlign")));
            this.u_addButton.ImageIndex = ((int)(resources.GetObject("u_addButton.ImageIndex")));
            this.u_addButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_addButton.ImeMode")));
            this.u_addButton.Location = ((System.Drawing.Point)(resources.GetObject("u_addButton.Location")));
            this.u_addButton.Name = "u_addButton";
            this.u_addButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_addButton.RightToLeft")));
            this.u_addButton.Size = ((System.Drawing.Size)(resources.GetObject("u_addButton.Size")));
            this.u_addButton.TabIndex = ((int)(resources.GetObject("u_addButton.TabIndex")));
            this.u_addButton.Text = resources.GetString("u_addButton.Text");
            this.u_addButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_addButton.TextAlign")));
            this.u_addButton.Visible = ((bool)(resources.GetObject("u_addButton.Visible")));
            this.u_addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // u_FormatsGroup
            // 
            this.u_FormatsGroup.AccessibleDescription = resources.GetString("u_FormatsGroup.AccessibleDescription");
            this.u_FormatsGroup.AccessibleName = resources.GetString("u_FormatsGroup.AccessibleName");
            this.u_FormatsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_FormatsGroup.Anchor")));
            this.u_FormatsGroup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_FormatsGroup.BackgroundImage")));
            this.u_FormatsGroup.Controls.Add(this.u_label3);
            this.u_FormatsGroup.Controls.Add(this.u_changeTemplateButton);
            this.u_FormatsGroup.Controls.Add(this.u_formatsListView);
            this.u_FormatsGroup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_FormatsGroup.Dock")));
            this.u_FormatsGroup.Enabled = ((bool)(resources.GetObject("u_FormatsGroup.Enabled")));
            this.u_FormatsGroup.Font = ((System.Drawing.Font)(resources.GetObject("u_FormatsGroup.Font")));
            this.u_FormatsGroup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_FormatsGroup.ImeMode")));
            this.u_FormatsGroup.Location = ((System.Drawing.Point)(resources.GetObject("u_FormatsGroup.Location")));
            this.u_FormatsGroup.Name = "u_FormatsGroup";
            this.u_FormatsGroup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_FormatsGroup.RightToLeft")));
            this.u_FormatsGroup.Size = ((System.Drawing.Size)(resources.GetObject("u_FormatsGroup.Size")));
            this.u_FormatsGroup.TabIndex = ((int)(resources.GetObject("u_FormatsGroup.TabIndex")));
            this.u_FormatsGroup.TabStop = false;
            this.u_FormatsGroup.Text = resources.GetString("u_FormatsGroup.Text");
            this.u_FormatsGroup.Visible = ((bool)(resources.GetObject("u_FormatsGroup.Visible")));
            // 
            // u_label3
            // 
            this.u_label3.AccessibleDescription = resources.GetString("u_label3.AccessibleDescription");
            this.u_label3.AccessibleName = resources.GetString("u_label3.AccessibleName");
            this.u_label3.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_label3.Anchor")));
            this.u_label3.AutoSize = ((bool)(resources.GetObject("u_label3.AutoSize")));
            this.u_label3.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_label3.Dock")));
            this.u_label3.Enabled = ((bool)(resources.GetObject("u_label3.Enabled")));
            this.u_label3.Font = ((System.Drawing.Font)(resources.GetObject("u_label3.Font")));
            this.u_label3.Image = ((System.Drawing.Image)(resources.GetObject("u_label3.Image")));
            this.u_label3.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label3.ImageAlign")));
            this.u_label3.ImageIndex = ((int)(resources.GetObject("u_label3.ImageIndex")));
            this.u_label3.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_label3.ImeMode")));
            this.u_label3.Location = ((System.Drawing.Point)(resources.GetObject("u_label3.Location")));
            this.u_label3.Name = "u_label3";
            this.u_label3.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_label3.RightToLeft")));
            this.u_label3.Size = ((System.Drawing.Size)(resources.GetObject("u_label3.Size")));
            this.u_label3.TabIndex = ((int)(resources.GetObject("u_label3.TabIndex")));
            this.u_label3.Text = resources.GetString("u_label3.Text");
            this.u_label3.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label3.TextAlign")));
            this.u_label3.Visible = ((bool)(resources.GetObject("u_label3.Visible")));
            // 
            // u_changeTemplateButton
            // 
            this.u_changeTemplateButton.AccessibleDescription = resources.GetString("u_changeTemplateButton.AccessibleDescription");
            this.u_changeTemplateButton.AccessibleName = resources.GetString("u_changeTemplateButton.AccessibleName");
            this.u_changeTemplateButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_changeTemplateButton.Anchor")));
            this.u_changeTemplateButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_changeTemplateButton.BackgroundImage")));
            this.u_changeTemplateButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_changeTemplateButton.Dock")));
            this.u_changeTemplateButton.Enabled = ((bool)(resources.GetObject("u_changeTemplateButton.Enabled")));
            this.u_changeTemplateButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_changeTemplateButton.FlatStyle")));
            this.u_changeTemplateButton.Font = ((System.Drawing.Font)(resources.GetObject("u_changeTemplateButton.Font")));
            this.u_changeTemplateButton.Image = ((System.Drawing.Image)(resources.GetObject("u_changeTemplateButton.Image")));
            this.u_changeTemplateButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_changeTemplateButton.ImageAlign")));
            this.u_changeTemplateButton.ImageIndex = ((int)(resources.GetObject("u_changeTemplateButton.ImageIndex")));
            this.u_changeTemplateButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_changeTemplateButton.ImeMode")));
            this.u_changeTemplateButton.Location = ((System.Drawing.Point)(resources.GetObject("u_changeTemplateButton.Location")));
            this.u_changeTemplateButton.Name = "u_changeTemplateButton";
            this.u_changeTemplateButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_changeTemplateButton.RightToLeft")));
            this.u_changeTemplateButton.Size = ((System.Drawing.Size)(resources.GetObject("u_changeTemplateButton.Size")));
            this.u_changeTemplateButton.TabIndex = ((int)(resources.GetObject("u_changeTemplateButton.TabIndex")));
            this.u_changeTemplateButton.Text = resources.GetString("u_changeTemplateButton.Text");
            this.u_changeTemplateButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_changeTemplateButton.TextAlign")));
            this.u_changeTemplateButton.Visible = ((bool)(resources.GetObject("u_changeTemplateButton.Visible")));
            this.u_changeTemplateButton.Click += new System.EventHandler(this.u_changeTemplateButton_Click);
            // 
            // u_formatsListView
            // 
            this.u_formatsListView.AccessibleDescription = resources.GetString("u_formatsListView.AccessibleDescription");
            this.u_formatsListView.AccessibleName = resources.GetString("u_formatsListView.AccessibleName");
            this.u_formatsListView.Alignment = ((System.Windows.Forms.ListViewAlignment)(resources.GetObject("u_formatsListView.Alignment")));
            this.u_formatsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_formatsListView.Anchor")));
            this.u_formatsListView.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_formatsListView.BackgroundImage")));
            this.u_formatsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.u_columnHeader1,
            this.u_columnHeader2});
            this.u_formatsListView.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_formatsListView.Dock")));
            this.u_formatsListView.Enabled = ((bool)(resources.GetObject("u_formatsListView.Enabled")));
            this.u_formatsListView.Font = ((System.Drawing.Font)(resources.GetObject("u_formatsListView.Font")));
            this.u_formatsListView.FullRowSelect = true;
            this.u_formatsListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.u_formatsListView.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_formatsListView.ImeMode")));
            this.u_formatsListView.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("u_formatsListView.Items"))),
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("u_formatsListView.Items1")))});
            this.u_formatsListView.LabelWrap = ((bool)(resources.GetObject("u_formatsListView.LabelWrap")));
            this.u_formatsListView.Location = ((System.Drawing.Point)(resources.GetObject("u_formatsListView.Location")));
            this.u_formatsListView.Name = "u_formatsListView";
            this.u_formatsListView.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_formatsListView.RightToLeft")));
            this.u_formatsListView.Size = ((System.Drawing.Size)(resources.GetObject("u_formatsListView.Size")));
            this.u_formatsListView.TabIndex = ((int)(resources.GetObject("u_formatsListView.TabIndex")));
            this.u_formatsListView.Text = resources.GetString("u_formatsListView.Text");
            this.u_formatsListView.View = System.Windows.Forms.View.Details;
            this.u_formatsListView.Visible = ((bool)(resources.GetObject("u_formatsListView.Visible")));
            this.u_formatsListView.SelectedIndexChanged += new System.EventHandler(this.u_formatsListView_SelectedIndexChanged);
            // 
            // u_columnHeader1
            // 
            this.u_columnHeader1.Text = resources.GetString("u_columnHeader1.Text");
            this.u_columnHeader1.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_columnHeader1.TextAlign")));
            this.u_columnHeader1.Width = ((int)(resources.GetObject("u_columnHeader1.Width")));
            // 
            // u_columnHeader2
            // 
            this.u_columnHeader2.Text = resources.GetString("u_columnHeader2.Text");
            this.u_columnHeader2.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_columnHeader2.TextAlign")));
            this.u_columnHeader2.Width = ((int)(resources.GetObject("u_columnHeader2.Width")));
            // 
            // u_ListItemMenu
            // 
            this.u_ListItemMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.u_AddMenuItem,
            this.u_EditMenuItem,
            this.u_RemoveMenuItem});
            this.u_ListItemMenu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ListItemMenu.RightToLeft")));
            // 
            // u_AddMenuItem
            // 
            this.u_AddMenuItem.Enabled = ((bool)(resources.GetObject("u_AddMenuItem.Enabled")));
            this.u_AddMenuItem.Index = 0;
            this.u_AddMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_AddMenuItem.Shortcut")));
            this.u_AddMenuItem.ShowShortcut = ((bool)(resources.GetObject("u_AddMenuItem.ShowShortcut")));
            this.u_AddMenuItem.Text = resources.GetString("u_AddMenuItem.Text");
            this.u_AddMenuItem.Visible = ((bool)(resources.GetObject("u_AddMenuItem.Visible")));
            this.u_AddMenuItem.Click += new System.EventHandler(this.addButton_Click);
            // 
            // u_EditMenuItem
            // 
            this.u_EditMenuItem.Enabled = ((bool)(resources.GetObject("u_EditMenuItem.Enabled")));
            this.u_EditMenuItem.Index = 1;
            this.u_EditMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_EditMenuItem.Shortcut")));
            this.u_EditMenuItem.ShowShortcut = ((bool)(resources.GetObject("u_EditMenuItem.ShowShortcut")));
            this.u_EditMenuItem.Text = resources.GetString("u_EditMenuItem.Text");
            this.u_EditMenuItem.Visible = ((bool)(resources.GetObject("u_EditMenuItem.Visible")));
            this.u_EditMenuItem.Click += new System.EventHandler(this.editButton_Click);
            // 
            // u_RemoveMenuItem
            // 
            this.u_RemoveMenuItem.Enabled = ((bool)(resources.GetObject("u_RemoveMenuItem.Enabled")));
            this.u_RemoveMenuItem.Index = 2;
            this.u_RemoveMenuItem.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("u_RemoveMenuItem.Shortcut")));
            this.u_RemoveMenuItem.ShowShortcut = ((bool)(resources.GetObject("u_RemoveMenuItem.ShowShortcut")));
            this.u_RemoveMenuItem.Text = resources.GetString("u_RemoveMenuItem.Text");
            this.u_RemoveMenuItem.Visible = ((bool)(resources.GetObject("u_RemoveMenuItem.Visible")));
            this.u_RemoveMenuItem.Click += new System.EventHandler(this.u_deleteButton_Click);
            // 
            // u_keepReportRadioButton
            // 
            this.u_keepReportRadioButton.AccessibleDescription = resources.GetString("u_keepReportRadioButton.AccessibleDescription");
            this.u_keepReportRadioButton.AccessibleName = resources.GetString("u_keepReportRadioButton.AccessibleName");
            this.u_keepReportRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_keepReportRadioButton.Anchor")));
            this.u_keepReportRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_keepReportRadioButton.Appearance")));
            this.u_keepReportRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_keepReportRadioButton.BackgroundImage")));
            this.u_keepReportRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_keepReportRadioButton.CheckAlign")));
            this.u_keepReportRadioButton.Checked = true;
            this.u_keepReportRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_keepReportRadioButton.Dock")));
            this.u_keepReportRadioButton.Enabled = ((bool)(resources.GetObject("u_keepReportRadioButton.Enabled")));
            this.u_keepReportRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_keepReportRadioButton.FlatStyle")));
            this.u_keepReportRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_keepReportRadioButton.Font")));
            this.u_keepReportRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_keepReportRadioButton.Image")));
            this.u_keepReportRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_keepReportRadioButton.ImageAlign")));
            this.u_keepReportRadioButton.ImageIndex = ((int)(resources.GetObject("u_keepReportRadioButton.ImageIndex")));
            this.u_keepReportRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_keepReportRadioButton.ImeMode")));
            this.u_keepReportRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_keepReportRadioButton.Location")));
            this.u_keepReportRadioButton.Name = "u_keepReportRadioButton";
            this.u_keepReportRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_keepReportRadioButton.RightToLeft")));
            this.u_keepReportRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_keepReportRadioButton.Size")));
            this.u_keepReportRadioButton.TabIndex = ((int)(resources.GetObject("u_keepReportRadioButton.TabIndex")));
            this.u_keepReportRadioButton.TabStop = true;
            this.u_keepReportRadioButton.Text = resources.GetString("u_keepReportRadioButton.Text");
            this.u_keepReportRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_keepReportRadioButton.TextAlign")));
            this.u_keepReportRadioButton.Visible = ((bool)(resources.GetObject("u_keepReportRadioButton.Visible")));
            this.u_keepReportRadioButton.CheckedChanged += new System.EventHandler(this.u_keepReportRadioButton_CheckedChanged);
            // 
            // u_publishReportRadioButton
            // 
            this.u_publishReportRadioButton.AccessibleDescription = resources.GetString("u_publishReportRadioButton.AccessibleDescription");
            this.u_publishReportRadioButton.AccessibleName = resources.GetString("u_publishReportRadioButton.AccessibleName");
            this.u_publishReportRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_publishReportRadioButton.Anchor")));
            this.u_publishReportRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_publishReportRadioButton.Appearance")));
            this.u_publishReportRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_publishReportRadioButton.BackgroundImage")));
            this.u_publishReportRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_publishReportRadioButton.CheckAlign")));
            this.u_publishReportRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_publishReportRadioButton.Dock")));
            this.u_publishReportRadioButton.Enabled = ((bool)(resources.GetObject("u_publishReportRadioButton.Enabled")));
            this.u_publishReportRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_publishReportRadioButton.FlatStyle")));
            this.u_publishReportRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_publishReportRadioButton.Font")));
            this.u_publishReportRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_publishReportRadioButton.Image")));
            this.u_publishReportRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_publishReportRadioButton.ImageAlign")));
            this.u_publishReportRadioButton.ImageIndex = ((int)(resources.GetObject("u_publishReportRadioButton.ImageIndex")));
            this.u_publishReportRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_publishReportRadioButton.ImeMode")));
            this.u_publishReportRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_publishReportRadioButton.Location")));
            this.u_publishReportRadioButton.Name = "u_publishReportRadioButton";
            this.u_publishReportRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_publishReportRadioButton.RightToLeft")));
            this.u_publishReportRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_publishReportRadioButton.Size")));
            this.u_publishReportRadioButton.TabIndex = ((int)(resources.GetObject("u_publishReportRadioButton.TabIndex")));
            this.u_publishReportRadioButton.TabStop = true;
            this.u_publishReportRadioButton.Text = resources.GetString("u_publishReportRadioButton.Text");
            this.u_publishReportRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_publishReportRadioButton.TextAlign")));
            this.u_publishReportRadioButton.Visible = ((bool)(resources.GetObject("u_publishReportRadioButton.Visible")));
            this.u_publishReportRadioButton.CheckedChanged += new System.EventHandler(this.u_publishReportRadioButton_CheckedChanged);
            // 
            // PublishingOptions
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_publishReportRadioButton);
            this.Controls.Add(this.u_keepReportRadioButton);
            this.Controls.Add(this.u_PublishingGroup);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "PublishingOptions";
            this.PageDescriptionEditor = resources.GetString("$this.PageDescriptionEditor");
            this.PageDescriptionWizard = resources.GetString("$this.PageDescriptionWizard");
            this.PageStepDescription = resources.GetString("$this.PageStepDescription");
            this.PageTitleEditor = resources.GetString("$this.PageTitleEditor");
            this.PageTitleWizard = resources.GetString("$this.PageTitleWizard");
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.PublishingOptions_Load);
            this.u_PublishingGroup.ResumeLayout(false);
            this.u_FormatsGroup.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #endregion
    }
}
