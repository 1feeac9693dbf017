/*
 * Lets the user edit a destination folder, an optional subfolder and an archive-or-overwrite
 * choice, exposed through the Arguments property. The browse button can fill the folder box from a
 * folder dialog. When either text box validates, the values are read into a fresh arguments object
 * and written straight back, so the boxes show whatever that object returns for them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentre.Dissemination.Localisation;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory;
using ReportCentreInterface = Obrotro.CMI.ReportCentre.Interface;

namespace Obrotro.CMI.ReportCentre.Dissemination.CopyingToDirectory
{
	public class DestinationDirControl : System.Windows.Forms.UserControl, IArgumentsControl
	{
		private System.Windows.Forms.Label u_label;
		private System.Windows.Forms.TextBox u_directory;
		private System.Windows.Forms.RadioButton u_archiveRadioButton;
		private System.Windows.Forms.RadioButton u_overwriteRadioButton;
		private System.Windows.Forms.Button u_folderBrowseButton;
		private System.Windows.Forms.Panel u_radioGroupPanel;
		private TLabel u_SavingAssistenceLabel;
		private System.Windows.Forms.Label u_label2;
		private System.Windows.Forms.TextBox u_subfolder;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DestinationDirControl()
		{
			InitializeComponent();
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
		
		#region Arguments property
		/// <summary>
		/// Gets/sets the Arguments DestinationDirArguments instance.
		/// </summary>
		public Arguments Arguments 
		{
			get
			{
				// Each read builds a new object from the current control state, so edits made to a
				// returned instance do not reach the control.
				return new DestinationDirArguments(u_directory.Text, u_subfolder.Text, u_archiveRadioButton.Checked);
			}
			set
			{
				// The value must be a non-null DestinationDirArguments; any other type fails the
				// cast.
				u_directory.Text = ((DestinationDirArguments) value).FolderPath;
				u_subfolder.Text = ((DestinationDirArguments) value).SubFolder;
				u_archiveRadioButton.Checked = (value as DestinationDirArguments).Archive;
				// Both radio buttons are set explicitly so exactly one of them is checked.
				u_overwriteRadioButton.Checked = !(value as DestinationDirArguments).Archive;
			}
		}
		#endregion 

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DestinationDirControl));
			this.u_label = new System.Windows.Forms.Label();
			this.u_directory = new System.Windows.Forms.TextBox();
			this.u_archiveRadioButton = new System.Windows.Forms.RadioButton();
			this.u_overwriteRadioButton = new System.Windows.Forms.RadioButton();
			this.u_folderBrowseButton = new System.Windows.Forms.Button();
			this.u_radioGroupPanel = new System.Windows.Forms.Panel();
			this.u_subfolder = new System.Windows.Forms.TextBox();
			this.u_label2 = new System.Windows.Forms.Label();
			this.u_SavingAssistenceLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_radioGroupPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_label
			// 
			this.u_label.AccessibleDescription = resources.GetString("u_label.AccessibleDescription");
			this.u_label.AccessibleName = resources.GetString("u_label.AccessibleName");
			this.u_label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_label.Anchor")));
			this.u_label.AutoSize = ((bool)(resources.GetObject("u_label.AutoSize")));
			this.u_label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_label.Dock")));
			this.u_label.Enabled = ((bool)(resources.GetObject("u_label.Enabled")));
			this.u_label.Font = ((System.Drawing.Font)(resources.GetObject("u_label.Font")));
			this.u_label.Image = ((System.Drawing.Image)(resources.GetObject("u_label.Image")));
			this.u_label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label.ImageAlign")));
			this.u_label.ImageIndex = ((int)(resources.GetObject("u_label.ImageIndex")));
			this.u_label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_label.ImeMode")));
			this.u_label.Location = ((System.Drawing.Point)(resources.GetObject("u_label.Location")));
			this.u_label.Name = "u_label";
			this.u_label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_label.RightToLeft")));
			this.u_label.Size = ((System.Drawing.Size)(resources.GetObject("u_label.Size")));
			this.u_label.TabIndex = ((int)(resources.GetObject("u_label.TabIndex")));
			this.u_label.Text = resources.GetString("u_label.Text");
			this.u_label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label.TextAlign")));
			this.u_label.Visible = ((bool)(resources.GetObject("u_label.Visible")));
			// 
			// u_directory
			// 
			this.u_directory.AccessibleDescription = resources.GetString("u_directory.AccessibleDescription");
			this.u_directory.AccessibleName = resources.GetString("u_directory.AccessibleName");
			this.u_directory.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_directory.Anchor")));
			this.u_directory.AutoSize = ((bool)(resources.GetObject("u_directory.AutoSize")));
			this.u_directory.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_directory.BackgroundImage")));
			this.u_directory.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_directory.Dock")));
			this.u_directory.Enabled = ((bool)(resources.GetObject("u_directory.Enabled")));
			this.u_directory.Font = ((System.Drawing.Font)(resources.GetObject("u_directory.Font")));
			this.u_directory.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_directory.ImeMode")));
			this.u_directory.Location = ((System.Drawing.Point)(resources.GetObject("u_directory.Location")));
			this.u_directory.MaxLength = ((int)(resources.GetObject("u_directory.MaxLength")));
			this.u_directory.Multiline = ((bool)(resources.GetObject("u_directory.Multiline")));
			this.u_directory.Name = "u_directory";
			this.u_directory.PasswordChar = ((char)(resources.GetObject("u_directory.PasswordChar")));
			this.u_directory.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_directory.RightToLeft")));
			this.u_directory.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_directory.ScrollBars")));
			this.u_directory.Size = ((System.Drawing.Size)(resources.GetObject("u_directory.Size")));
			this.u_directory.TabIndex = ((int)(resources.GetObject("u_directory.TabIndex")));
			this.u_directory.Text = resources.GetString("u_directory.Text");
			this.u_directory.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_directory.TextAlign")));
			this.u_directory.Visible = ((bool)(resources.GetObject("u_directory.Visible")));
			this.u_directory.WordWrap = ((bool)(resources.GetObject("u_directory.WordWrap")));
			this.u_directory.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingDirectory);
			// 
			// u_archiveRadioButton
			// 
			this.u_archiveRadioButton.AccessibleDescription = resources.GetString("u_archiveRadioButton.AccessibleDescription");
			this.u_archiveRadioButton.AccessibleName = resources.GetString("u_archiveRadioButton.AccessibleName");
			this.u_archiveRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_archiveRadioButton.Anchor")));
			this.u_archiveRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_archiveRadioButton.Appearance")));
			this.u_archiveRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_archiveRadioButton.BackgroundImage")));
			this.u_archiveRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_archiveRadioButton.CheckAlign")));
			this.u_archiveRadioButton.Checked = true;
			this.u_archiveRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_archiveRadioButton.Dock")));
			this.u_archiveRadioButton.Enabled = ((bool)(resources.GetObject("u_archiveRadioButton.Enabled")));
			this.u_archiveRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_archiveRadioButton.FlatStyle")));
			this.u_archiveRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_archiveRadioButton.Font")));
			this.u_archiveRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_archiveRadioButton.Image")));
			this.u_archiveRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_archiveRadioButton.ImageAlign")));
			this.u_archiveRadioButton.ImageIndex = ((int)(resources.GetObject("u_archiveRadioButton.ImageIndex")));
			this.u_archiveRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_archiveRadioButton.ImeMode")));
			this.u_archiveRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_archiveRadioButton.Location")));
			this.u_archiveRadioButton.Name = "u_archiveRadioButton";
			this.u_archiveRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_archiveRadioButton.RightToLeft")));
			this.u_archiveRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_archiveRadioButton.Size")));
			this.u_archiveRadioButton.TabIndex = ((int)(resources.GetObject("u_archiveRadioButton.TabIndex")));
			this.u_archiveRadioButton.TabStop = true;
			this.u_archiveRadioButton.Text = resources.GetString("u_archiveRadioButton.Text");
			this.u_archiveRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_archiveRadioButton.TextAlign")));
			this.u_archiveRadioButton.Visible = ((bool)(resources.GetObject("u_archiveRadioButton.Visible")));
			// 
			// u_overwriteRadioButton
			// 
			this.u_overwriteRadioButton.AccessibleDescription = resources.GetString("u_overwriteRadioButton.AccessibleDescription");
			this.u_overwriteRadioButton.AccessibleName = resources.GetString("u_overwriteRadioButton.AccessibleName");
			this.u_overwriteRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_overwriteRadioButton.Anchor")));
			this.u_overwriteRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_overwriteRadioButton.Appearance")));
			this.u_overwriteRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_overwriteRadioButton.BackgroundImage")));
			this.u_overwriteRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_overwriteRadioButton.CheckAlign")));
			this.u_overwriteRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_overwriteRadioButton.Dock")));
			this.u_overwriteRadioButton.Enabled = ((bool)(resources.GetObject("u_overwriteRadioButton.Enabled")));
			this.u_overwriteRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_overwriteRadioButton.FlatStyle")));
			this.u_overwriteRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_overwriteRadioButton.Font")));
			this.u_overwriteRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_overwriteRadioButton.Image")));
			this.u_overwriteRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_overwriteRadioButton.ImageAlign")));
			this.u_overwriteRadioButton.ImageIndex = ((int)(resources.GetObject("u_overwriteRadioButton.ImageIndex")));
			this.u_overwriteRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_overwriteRadioButton.ImeMode")));
			this.u_overwriteRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_overwriteRadioButton.Location")));
			this.u_overwriteRadioButton.Name = "u_overwriteRadioButton";
			this.u_overwriteRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_overwriteRadioButton.RightToLeft")));
			this.u_overwriteRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_overwriteRadioButton.Size")));
			this.u_overwriteRadioButton.TabIndex = ((int)(resources.GetObject("u_overwriteRadioButton.TabIndex")));
			this.u_overwriteRadioButton.TabStop = true;
			this.u_overwriteRadioButton.Text = resources.GetString("u_overwriteRadioButton.Text");
			this.u_overwriteRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_overwriteRadioButton.TextAlign")));
			this.u_overwriteRadioButton.Visible = ((bool)(resources.GetObject("u_overwriteRadioButton.Visible")));
			// 
			// u_folderBrowseButton
			// 
			this.u_folderBrowseButton.AccessibleDescription = resources.GetString("u_folderBrowseButton.AccessibleDescription");
			this.u_folderBrowseButton.AccessibleName = resources.GetString("u_folderBrowseButton.AccessibleName");
			this.u_folderBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_folderBrowseButton.Anchor")));
			this.u_folderBrowseButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_folderBrowseButton.BackgroundImage")));
			this.u_folderBrowseButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_folderBrowseButton.Dock")));
			this.u_folderBrowseButton.Enabled = ((bool)(resources.GetObject("u_folderBrowseButton.Enabled")));
			this.u_folderBrowseButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_folderBrowseButton.FlatStyle")));
			this.u_folderBrowseButton.Font = ((System.Drawing.Font)(resources.GetObject("u_folderBrowseButton.Font")));
			this.u_folderBrowseButton.Image = ((System.Drawing.Image)(resources.GetObject("u_folderBrowseButton.Image")));
			this.u_folderBrowseButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_folderBrowseButton.ImageAlign")));
			this.u_folderBrowseButton.ImageIndex = ((int)(resources.GetObject("u_folderBrowseButton.ImageIndex")));
			this.u_folderBrowseButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_folderBrowseButton.ImeMode")));
			this.u_folderBrowseButton.Location = ((System.Drawing.Point)(resources.GetObject("u_folderBrowseButton.Location")));
			this.u_folderBrowseButton.Name = "u_folderBrowseButton";
			this.u_folderBrowseButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_folderBrowseButton.RightToLeft")));
			this.u_folderBrowseButton.Size = ((System.Drawing.Size)(resources.GetObject("u_folderBrowseButton.Size")));
			this.u_folderBrowseButton.TabIndex = ((int)(resources.GetObject("u_folderBrowseButton.TabIndex")));
			this.u_folderBrowseButton.Text = resources.GetString("u_folderBrowseButton.Text");
			this.u_folderBrowseButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_folderBrowseButton.TextAlign")));
			this.u_folderBrowseButton.Visible = ((bool)(resources.GetObject("u_folderBrowseButton.Visible")));
			this.u_folderBrowseButton.Click += new System.EventHandler(this.u_buttonBrowse_Click);
			// 
			// u_radioGroupPanel
			// 
			this.u_radioGroupPanel.AccessibleDescription = resources.GetString("u_radioGroupPanel.AccessibleDescription");
			this.u_radioGroupPanel.AccessibleName = resources.GetString("u_radioGroupPanel.AccessibleName");
			this.u_radioGroupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_radioGroupPanel.Anchor")));
			this.u_radioGroupPanel.AutoScroll = ((bool)(resources.GetObject("u_radioGroupPanel.AutoScroll")));
			this.u_radioGroupPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_radioGroupPanel.AutoScrollMargin")));
			this.u_radioGroupPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_radioGroupPanel.AutoScrollMinSize")));
			this.u_radioGroupPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_radioGroupPanel.BackgroundImage")));
			this.u_radioGroupPanel.Controls.Add(this.u_archiveRadioButton);
			this.u_radioGroupPanel.Controls.Add(this.u_overwriteRadioButton);
			this.u_radioGroupPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_radioGroupPanel.Dock")));
			this.u_radioGroupPanel.Enabled = ((bool)(resources.GetObject("u_radioGroupPanel.Enabled")));
			this.u_radioGroupPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_radioGroupPanel.Font")));
			this.u_radioGroupPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_radioGroupPanel.ImeMode")));
			this.u_radioGroupPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_radioGroupPanel.Location")));
			this.u_radioGroupPanel.Name = "u_radioGroupPanel";
			this.u_radioGroupPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_radioGroupPanel.RightToLeft")));
			this.u_radioGroupPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_radioGroupPanel.Size")));
			this.u_radioGroupPanel.TabIndex = ((int)(resources.GetObject("u_radioGroupPanel.TabIndex")));
			this.u_radioGroupPanel.TabStop = true;
			this.u_radioGroupPanel.Text = resources.GetString("u_radioGroupPanel.Text");
			this.u_radioGroupPanel.Visible = ((bool)(resources.GetObject("u_radioGroupPanel.Visible")));
			// 
			// u_subfolder
			// 
			this.u_subfolder.AccessibleDescription = resources.GetString("u_subfolder.AccessibleDescription");
			this.u_subfolder.AccessibleName = resources.GetString("u_subfolder.AccessibleName");
			this.u_subfolder.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_subfolder.Anchor")));
			this.u_subfolder.AutoSize = ((bool)(resources.GetObject("u_subfolder.AutoSize")));
			this.u_subfolder.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_subfolder.BackgroundImage")));
			this.u_subfolder.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_subfolder.Dock")));
			this.u_subfolder.Enabled = ((bool)(resources.GetObject("u_subfolder.Enabled")));
			this.u_subfolder.Font = ((System.Drawing.Font)(resources.GetObject("u_subfolder.Font")));
			this.u_subfolder.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_subfolder.ImeMode")));
			this.u_subfolder.Location = ((System.Drawing.Point)(resources.GetObject("u_subfolder.Location")));
			this.u_subfolder.MaxLength = ((int)(resources.GetObject("u_subfolder.MaxLength")));
			this.u_subfolder.Multiline = ((bool)(resources.GetObject("u_subfolder.Multiline")));
			this.u_subfolder.Name = "u_subfolder";
			this.u_subfolder.PasswordChar = ((char)(resources.GetObject("u_subfolder.PasswordChar")));
			this.u_subfolder.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_subfolder.RightToLeft")));
			this.u_subfolder.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_subfolder.ScrollBars")));
			this.u_subfolder.Size = ((System.Drawing.Size)(resources.GetObject("u_subfolder.Size")));
			this.u_subfolder.TabIndex = ((int)(resources.GetObject("u_subfolder.TabIndex")));
			this.u_subfolder.Text = resources.GetString("u_subfolder.Text");
			this.u_subfolder.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_subfolder.TextAlign")));
			this.u_subfolder.Visible = ((bool)(resources.GetObject("u_subfolder.Visible")));
			this.u_subfolder.WordWrap = ((bool)(resources.GetObject("u_subfolder.WordWrap")));
			this.u_subfolder.Validating += new System.ComponentModel.CancelEventHandler(this.ValidatingDirectory);
			// 
			// u_label2
			// 
			this.u_label2.AccessibleDescription = resources.GetString("u_label2.AccessibleDescription");
			this.u_label2.AccessibleName = resources.GetString("u_label2.AccessibleName");
			this.u_label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_label2.Anchor")));
			this.u_label2.AutoSize = ((bool)(resources.GetObject("u_label2.AutoSize")));
			this.u_label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_label2.Dock")));
			this.u_label2.Enabled = ((bool)(resources.GetObject("u_label2.Enabled")));
			this.u_label2.Font = ((System.Drawing.Font)(resources.GetObject("u_label2.Font")));
			this.u_label2.Image = ((System.Drawing.Image)(resources.GetObject("u_label2.Image")));
			this.u_label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label2.ImageAlign")));
			this.u_label2.ImageIndex = ((int)(resources.GetObject("u_label2.ImageIndex")));
			this.u_label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_label2.ImeMode")));
			this.u_label2.Location = ((System.Drawing.Point)(resources.GetObject("u_label2.Location")));
			this.u_label2.Name = "u_label2";
			this.u_label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_label2.RightToLeft")));
			this.u_label2.Size = ((System.Drawing.Size)(resources.GetObject("u_label2.Size")));
			this.u_label2.TabIndex = ((int)(resources.GetObject("u_label2.TabIndex")));
			this.u_label2.Text = resources.GetString("u_label2.Text");
			this.u_label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_label2.TextAlign")));
			this.u_label2.Visible = ((bool)(resources.GetObject("u_label2.Visible")));
			// 
			// u_SavingAssistenceLabel
			// 
			this.u_SavingAssistenceLabel.AccessibleDescription = resources.GetString("u_SavingAssistenceLabel.AccessibleDescription");
			this.u_SavingAssistenceLabel.AccessibleName = resources.GetString("u_SavingAssistenceLabel.AccessibleName");
			this.u_SavingAssistenceLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SavingAssistenceLabel.Anchor")));
			this.u_SavingAssistenceLabel.AutoScroll = ((bool)(resources.GetObject("u_SavingAssistenceLabel.AutoScroll")));
			this.u_SavingAssistenceLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_SavingAssistenceLabel.AutoScrollMargin")));
			this.u_SavingAssistenceLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_SavingAssistenceLabel.AutoScrollMinSize")));
			this.u_SavingAssistenceLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_SavingAssistenceLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_SavingAssistenceLabel.BackgroundImage")));
			this.u_SavingAssistenceLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SavingAssistenceLabel.Dock")));
			this.u_SavingAssistenceLabel.Enabled = ((bool)(resources.GetObject("u_SavingAssistenceLabel.Enabled")));
			this.u_SavingAssistenceLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_SavingAssistenceLabel.Font")));
			this.u_SavingAssistenceLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SavingAssistenceLabel.ImeMode")));
			this.u_SavingAssistenceLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_SavingAssistenceLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_SavingAssistenceLabel.Location")));
			this.u_SavingAssistenceLabel.MultiLine = true;
			this.u_SavingAssistenceLabel.Name = "u_SavingAssistenceLabel";
			this.u_SavingAssistenceLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SavingAssistenceLabel.RightToLeft")));
			this.u_SavingAssistenceLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_SavingAssistenceLabel.Size")));
			this.u_SavingAssistenceLabel.TabIndex = ((int)(resources.GetObject("u_SavingAssistenceLabel.TabIndex")));
			this.u_SavingAssistenceLabel.TruncatedToolTipText = resources.GetString("u_SavingAssistenceLabel.TruncatedToolTipText");
			this.u_SavingAssistenceLabel.UnTruncatedToolTipText = resources.GetString("u_SavingAssistenceLabel.UnTruncatedToolTipText");
			this.u_SavingAssistenceLabel.UText = resources.GetString("u_SavingAssistenceLabel.UText");
			this.u_SavingAssistenceLabel.Visible = ((bool)(resources.GetObject("u_SavingAssistenceLabel.Visible")));
			// 
			// DestinationDirControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_label2);
			this.Controls.Add(this.u_subfolder);
			this.Controls.Add(this.u_SavingAssistenceLabel);
			this.Controls.Add(this.u_radioGroupPanel);
			this.Controls.Add(this.u_folderBrowseButton);
			this.Controls.Add(this.u_directory);
			this.Controls.Add(this.u_label);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "DestinationDirControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.u_radioGroupPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void u_buttonBrowse_Click(object sender, System.EventArgs e)
		{
			string path = GalretiaFolderBrowser.ShowDialog(
				LocalisedString.Load("DestDirArgs_", "$DirectoryAdvice"),
				GalretiaFolderBrowser.GalretiaBrowseFlags.BIF_RETURNONLYFSDIRS,
				this);
			
			// A null result from the dialog leaves the typed folder unchanged.
			if (path != null) 
				u_directory.Text = path;
		}
		
		/// <summary>
		/// Normalises the entered folder values by passing them through the arguments object.
		/// </summary>
		protected void CanonicaliseDirectory() 
		{
			// Reading and then assigning Arguments round-trips the text boxes and radio state
			// through DestinationDirArguments, replacing them with its FolderPath, SubFolder and
			// Archive values.
			DestinationDirArguments destDirArgs = Arguments as DestinationDirArguments;

			Arguments = destDirArgs;
		}

		#region event handlers
		private void ValidatingDirectory(object sender, System.ComponentModel.CancelEventArgs args) 
		{
			// Never cancels the event, so focus can always leave the box.
			CanonicaliseDirectory();
		}
		#endregion
	}
}
