/*
 * A modal dialog for choosing one of three interval kinds through radio buttons. Each radio button
 * has a matching editor panel, and only that panel is shown. Setting Value picks the radio button
 * and loads the panel from the given interval. Reading Value returns the result from whichever
 * mode is checked. OK closes the dialog only after the relative panel, when shown, passes
 * validation.
 */
namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Obrotro.CMI.ReportCentre.Interface.CommonTypes;
	using Obrotro.WinFormsControls.Forms;

	/// <summary>
	/// Dialog for choosing an absolute, relative or unlimited time interval.
	/// </summary>
	internal class TimeIntervalSelector : Form
	{
		private RadioButton u_absoluteRadioButton;
		private RadioButton u_relativeRadioButton;
		private Button u_okButton;
		private Button u_cancelButton;
		private TLabel u_dialogCommentLabel;
		/// <summary>
		/// Every all-dates result returns this one shared instance, not a new object.
		/// </summary>
		private static readonly IntervalImp c_Infinity = new IntervalImp(IntervalMode.AllDates);
		private Panel u_EditPanel;
		private AbsoluteIntervalPanel u_AbsolutePanel;
		private RelativeIntervalPanel u_RelativePanel;
		private RadioButton u_None;
		private Panel u_radioPanel;
		private AllDataIntervalPanel u_allDataPanel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TimeIntervalSelector()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Interval Value
		{
			get
			{
				// The radio buttons share one parent panel, so at most one is checked. If none is
				// checked, the getter throws.
				if(u_absoluteRadioButton.Checked)
				{
					return u_AbsolutePanel.Value;
				}
				else if(u_relativeRadioButton.Checked)
				{
					return u_RelativePanel.Value;
				}
				else if(u_None.Checked)
				{
					return c_Infinity;
				}
				//should not happen!
				throw new InvalidOperationException();
			}
			set
			{
				// Null, or any type other than exactly IntervalImp (including subclasses), is
				// replaced by a default IntervalImp through a recursive set.
				if(value == null ||value.GetType() != typeof(IntervalImp))
				{
					Value = new IntervalImp();
					return;
				}
	
				IntervalImp interval = new IntervalImp((IntervalImp)value);
				
				SuspendLayout();

				if(interval.Mode == IntervalMode.Absolute)
				{
					u_absoluteRadioButton.Checked = true;
					u_AbsolutePanel.Value = interval;
				}
				else if(interval.Mode == IntervalMode.Relative)
				{
					u_relativeRadioButton.Checked = true;
					u_RelativePanel.Value = interval;
				}
				else if(interval.Mode == IntervalMode.AllDates)
				{
					u_None.Checked = true;
				}
				// This call is needed because no CheckedChanged event fires when the chosen radio
				// button was already checked.
				ChangedMode();
				ResumeLayout();
			}
		}

		/// <summary>
		/// Shows only the panel whose radio button is checked.
		/// </summary>
		private void ChangedMode()
		{
			u_AbsolutePanel.Visible = u_absoluteRadioButton.Checked;
			u_RelativePanel.Visible = u_relativeRadioButton.Checked;
			u_allDataPanel.Visible = u_None.Checked;
		}

		/// <summary>
		/// u_None has no handler of its own. Checking it unchecks one of these two radio buttons,
		/// whose handler then runs ChangedMode.
		/// </summary>
		private void u_relativeRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangedMode();
		}

		private void u_absoluteRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			ChangedMode();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TimeIntervalSelector));
			this.u_absoluteRadioButton = new System.Windows.Forms.RadioButton();
			this.u_relativeRadioButton = new System.Windows.Forms.RadioButton();
			this.u_dialogCommentLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_EditPanel = new System.Windows.Forms.Panel();
			this.u_allDataPanel = new Obrotro.CMI.ReportCentreExtension.UI.Dialogs.AllDataIntervalPanel();
			this.u_AbsolutePanel = new Obrotro.CMI.ReportCentreExtension.UI.Dialogs.AbsoluteIntervalPanel();
			this.u_RelativePanel = new Obrotro.CMI.ReportCentreExtension.UI.Dialogs.RelativeIntervalPanel();
			this.u_None = new System.Windows.Forms.RadioButton();
			this.u_radioPanel = new System.Windows.Forms.Panel();
			this.u_EditPanel.SuspendLayout();
			this.u_radioPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// u_absoluteRadioButton
			// 
			this.u_absoluteRadioButton.AccessibleDescription = resources.GetString("u_absoluteRadioButton.AccessibleDescription");
			this.u_absoluteRadioButton.AccessibleName = resources.GetString("u_absoluteRadioButton.AccessibleName");
			this.u_absoluteRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_absoluteRadioButton.Anchor")));
			this.u_absoluteRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_absoluteRadioButton.Appearance")));
			this.u_absoluteRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_absoluteRadioButton.BackgroundImage")));
			this.u_absoluteRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_absoluteRadioButton.CheckAlign")));
			this.u_absoluteRadioButton.Checked = true;
			this.u_absoluteRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_absoluteRadioButton.Dock")));
			this.u_absoluteRadioButton.Enabled = ((bool)(resources.GetObject("u_absoluteRadioButton.Enabled")));
			this.u_absoluteRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_absoluteRadioButton.FlatStyle")));
			this.u_absoluteRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_absoluteRadioButton.Font")));
			this.u_absoluteRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_absoluteRadioButton.Image")));
			this.u_absoluteRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_absoluteRadioButton.ImageAlign")));
			this.u_absoluteRadioButton.ImageIndex = ((int)(resources.GetObject("u_absoluteRadioButton.ImageIndex")));
			this.u_absoluteRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_absoluteRadioButton.ImeMode")));
			this.u_absoluteRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_absoluteRadioButton.Location")));
			this.u_absoluteRadioButton.Name = "u_absoluteRadioButton";
			this.u_absoluteRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_absoluteRadioButton.RightToLeft")));
			this.u_absoluteRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_absoluteRadioButton.Size")));
			this.u_absoluteRadioButton.TabIndex = ((int)(resources.GetObject("u_absoluteRadioButton.TabIndex")));
			this.u_absoluteRadioButton.TabStop = true;
			this.u_absoluteRadioButton.Text = resources.GetString("u_absoluteRadioButton.Text");
			this.u_absoluteRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_absoluteRadioButton.TextAlign")));
			this.u_absoluteRadioButton.Visible = ((bool)(resources.GetObject("u_absoluteRadioButton.Visible")));
			this.u_absoluteRadioButton.CheckedChanged += new System.EventHandler(this.u_absoluteRadioButton_CheckedChanged);
			// 
			// u_relativeRadioButton
			// 
			this.u_relativeRadioButton.AccessibleDescription = resources.GetString("u_relativeRadioButton.AccessibleDescription");
			this.u_relativeRadioButton.AccessibleName = resources.GetString("u_relativeRadioButton.AccessibleName");
			this.u_relativeRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_relativeRadioButton.Anchor")));
			this.u_relativeRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_relativeRadioButton.Appearance")));
			this.u_relativeRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_relativeRadioButton.BackgroundImage")));
			this.u_relativeRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_relativeRadioButton.CheckAlign")));
			this.u_relativeRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_relativeRadioButton.Dock")));
			this.u_relativeRadioButton.Enabled = ((bool)(resources.GetObject("u_relativeRadioButton.Enabled")));
			this.u_relativeRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_relativeRadioButton.FlatStyle")));
			this.u_relativeRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("u_relativeRadioButton.Font")));
			this.u_relativeRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("u_relativeRadioButton.Image")));
			this.u_relativeRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_relativeRadioButton.ImageAlign")));
			this.u_relativeRadioButton.ImageIndex = ((int)(resources.GetObject("u_relativeRadioButton.ImageIndex")));
			this.u_relativeRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_relativeRadioButton.ImeMode")));
			this.u_relativeRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("u_relativeRadioButton.Location")));
			this.u_relativeRadioButton.Name = "u_relativeRadioButton";
			this.u_relativeRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_relativeRadioButton.RightToLeft")));
			this.u_relativeRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("u_relativeRadioButton.Size")));
			this.u_relativeRadioButton.TabIndex = ((int)(resources.GetObject("u_relativeRadioButton.TabIndex")));
			this.u_relativeRadioButton.Text = resources.GetString("u_relativeRadioButton.Text");
			this.u_relativeRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_relativeRadioButton.TextAlign")));
			this.u_relativeRadioButton.Visible = ((bool)(resources.GetObject("u_relativeRadioButton.Visible")));
			this.u_relativeRadioButton.CheckedChanged += new System.EventHandler(this.u_relativeRadioButton_CheckedChanged);
			// 
			// u_dialogCommentLabel
			// 
			this.u_dialogCommentLabel.AccessibleDescription = resources.GetString("u_dialogCommentLabel.AccessibleDescription");
			this.u_dialogCommentLabel.AccessibleName = resources.GetString("u_dialogCommentLabel.AccessibleName");
			this.u_dialogCommentLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_dialogCommentLabel.Anchor")));
			this.u_dialogCommentLabel.AutoScroll = ((bool)(resources.GetObject("u_dialogCommentLabel.AutoScroll")));
			this.u_dialogCommentLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_dialogCommentLabel.AutoScrollMargin")));
			this.u_dialogCommentLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_dialogCommentLabel.AutoScrollMinSize")));
			this.u_dialogCommentLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_dialogCommentLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_dialogCommentLabel.BackgroundImage")));
			this.u_dialogCommentLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_dialogCommentLabel.Dock")));
			this.u_dialogCommentLabel.Enabled = ((bool)(resources.GetObject("u_dialogCommentLabel.Enabled")));
			this.u_dialogCommentLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_dialogCommentLabel.Font")));
			this.u_dialogCommentLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_dialogCommentLabel.ImeMode")));
			this.u_dialogCommentLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_dialogCommentLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_dialogCommentLabel.Location")));
			this.u_dialogCommentLabel.Name = "u_dialogCommentLabel";
			this.u_dialogCommentLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_dialogCommentLabel.RightToLeft")));
			this.u_dialogCommentLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_dialogCommentLabel.Size")));
			this.u_dialogCommentLabel.TabIndex = ((int)(resources.GetObject("u_dialogCommentLabel.TabIndex")));
			this.u_dialogCommentLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.u_dialogCommentLabel.TruncatedToolTipText = resources.GetString("u_dialogCommentLabel.TruncatedToolTipText");
			this.u_dialogCommentLabel.UnTruncatedToolTipText = resources.GetString("u_dialogCommentLabel.UnTruncatedToolTipText");
			this.u_dialogCommentLabel.UText = resources.GetString("u_dialogCommentLabel.UText");
			this.u_dialogCommentLabel.Visible = ((bool)(resources.GetObject("u_dialogCommentLabel.Visible")));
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
			// u_EditPanel
			// 
			this.u_EditPanel.AccessibleDescription = resources.GetString("u_EditPanel.AccessibleDescription");
			this.u_EditPanel.AccessibleName = resources.GetString("u_EditPanel.AccessibleName");
			this.u_EditPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_EditPanel.Anchor")));
			this.u_EditPanel.AutoScroll = ((bool)(resources.GetObject("u_EditPanel.AutoScroll")));
			this.u_EditPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_EditPanel.AutoScrollMargin")));
			this.u_EditPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_EditPanel.AutoScrollMinSize")));
			this.u_EditPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_EditPanel.BackgroundImage")));
			this.u_EditPanel.Controls.Add(this.u_allDataPanel);
			this.u_EditPanel.Controls.Add(this.u_AbsolutePanel);
			this.u_EditPanel.Controls.Add(this.u_RelativePanel);
			this.u_EditPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_EditPanel.Dock")));
			this.u_EditPanel.Enabled = ((bool)(resources.GetObject("u_EditPanel.Enabled")));
			this.u_EditPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_EditPanel.Font")));
			this.u_EditPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_EditPanel.ImeMode")));
			this.u_EditPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_EditPanel.Location")));
			this.u_EditPanel.Name = "u_EditPanel";
			this.u_EditPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_EditPanel.RightToLeft")));
			this.u_EditPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_EditPanel.Size")));
			this.u_EditPanel.TabIndex = ((int)(resources.GetObject("u_EditPanel.TabIndex")));
			this.u_EditPanel.Text = resources.GetString("u_EditPanel.Text");
			this.u_EditPanel.Visible = ((bool)(resources.GetObject("u_EditPanel.Visible")));
			// 
			// u_allDataPanel
			// 
			this.u_allDataPanel.AccessibleDescription = resources.GetString("u_allDataPanel.AccessibleDescription");
			this.u_allDataPanel.AccessibleName = resources.GetString("u_allDataPanel.AccessibleName");
			this.u_allDataPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_allDataPanel.Anchor")));
			this.u_allDataPanel.AutoScroll = ((bool)(resources.GetObject("u_allDataPanel.AutoScroll")));
			this.u_allDataPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_allDataPanel.AutoScrollMargin")));
			this.u_allDataPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_allDataPanel.AutoScrollMinSize")));
			this.u_allDataPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_allDataPanel.BackgroundImage")));
			this.u_allDataPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_allDataPanel.Dock")));
			this.u_allDataPanel.Enabled = ((bool)(resources.GetObject("u_allDataPanel.Enabled")));
			this.u_allDataPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_allDataPanel.Font")));
			this.u_allDataPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_allDataPanel.ImeMode")));
			this.u_allDataPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_allDataPanel.Location")));
			this.u_allDataPanel.Name = "u_allDataPanel";
			this.u_allDataPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_allDataPanel.RightToLeft")));
			this.u_allDataPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_allDataPanel.Size")));
			this.u_allDataPanel.TabIndex = ((int)(resources.GetObject("u_allDataPanel.TabIndex")));
			this.u_allDataPanel.Visible = ((bool)(resources.GetObject("u_allDataPanel.Visible")));
			// 
			// u_AbsolutePanel
			// 
			this.u_AbsolutePanel.AccessibleDescription = resources.GetString("u_AbsolutePanel.AccessibleDescription");
			this.u_AbsolutePanel.AccessibleName = resources.GetString("u_AbsolutePanel.AccessibleName");
			this.u_AbsolutePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_AbsolutePanel.Anchor")));
			this.u_AbsolutePanel.AutoScroll = ((bool)(resources.GetObject("u_AbsolutePanel.AutoScroll")));
			this.u_AbsolutePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_AbsolutePanel.AutoScrollMargin")));
			this.u_AbsolutePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_AbsolutePanel.AutoScrollMinSize")));
			this.u_AbsolutePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_AbsolutePanel.BackgroundImage")));
			this.u_AbsolutePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_AbsolutePanel.Dock")));
			this.u_AbsolutePanel.Enabled = ((bool)(resources.GetObject("u_AbsolutePanel.Enabled")));
			this.u_AbsolutePanel.Font = ((System.Drawing.Font)(resources.GetObject("u_AbsolutePanel.Font")));
			this.u_AbsolutePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_AbsolutePanel.ImeMode")));
			this.u_AbsolutePanel.Location = ((System.Drawing.Point)(resources.GetObject("u_AbsolutePanel.Location")));
			this.u_AbsolutePanel.Name = "u_AbsolutePanel";
			this.u_AbsolutePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_AbsolutePanel.RightToLeft")));
			this.u_AbsolutePanel.Size = ((System.Drawing.Size)(resources.GetObject("u_AbsolutePanel.Size")));
			this.u_AbsolutePanel.TabIndex = ((int)(resources.GetObject("u_AbsolutePanel.TabIndex")));
			this.u_AbsolutePanel.Visible = ((bool)(resources.GetObject("u_AbsolutePanel.Visible")));
			// 
			// u_RelativePanel
			// 
			this.u_RelativePanel.AccessibleDescription = resources.GetString("u_RelativePanel.AccessibleDescription");
			this.u_RelativePanel.AccessibleName = resources.GetString("u_RelativePanel.AccessibleName");
			this.u_RelativePanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_RelativePanel.Anchor")));
			this.u_RelativePanel.AutoScroll = ((bool)(resources.GetObject("u_RelativePanel.AutoScroll")));
			this.u_RelativePanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_RelativePanel.AutoScrollMargin")));
			this.u_RelativePanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_RelativePanel.AutoScrollMinSize")));
			this.u_RelativePanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_RelativePanel.BackgroundImage")));
			this.u_RelativePanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_RelativePanel.Dock")));
			this.u_RelativePanel.Enabled = ((bool)(resources.GetObject("u_RelativePanel.Enabled")));
			this.u_RelativePanel.Font = ((System.Drawing.Font)(resources.GetObject("u_RelativePanel.Font")));
			this.u_RelativePanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_RelativePanel.ImeMode")));
			this.u_RelativePanel.Location = ((System.Drawing.Point)(resources.GetObject("u_RelativePanel.Location")));
			this.u_RelativePanel.Name = "u_RelativePanel";
			this.u_RelativePanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_RelativePanel.RightToLeft")));
			this.u_RelativePanel.Size = ((System.Drawing.Size)(resources.GetObject("u_RelativePanel.Size")));
			this.u_RelativePanel.TabIndex = ((int)(resources.GetObject("u_RelativePanel.TabIndex")));
			this.u_RelativePanel.Visible = ((bool)(resources.GetObject("u_RelativePanel.Visible")));
			// 
			// u_None
			// 
			this.u_None.AccessibleDescription = resources.GetString("u_None.AccessibleDescription");
			this.u_None.AccessibleName = resources.GetString("u_None.AccessibleName");
			this.u_None.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_None.Anchor")));
			this.u_None.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("u_None.Appearance")));
			this.u_None.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_None.BackgroundImage")));
			this.u_None.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_None.CheckAlign")));
			this.u_None.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_None.Dock")));
			this.u_None.Enabled = ((bool)(resources.GetObject("u_None.Enabled")));
			this.u_None.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_None.FlatStyle")));
			this.u_None.Font = ((System.Drawing.Font)(resources.GetObject("u_None.Font")));
			this.u_None.Image = ((System.Drawing.Image)(resources.GetObject("u_None.Image")));
			this.u_None.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_None.ImageAlign")));
			this.u_None.ImageIndex = ((int)(resources.GetObject("u_None.ImageIndex")));
			this.u_None.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_None.ImeMode")));
			this.u_None.Location = ((System.Drawing.Point)(resources.GetObject("u_None.Location")));
			this.u_None.Name = "u_None";
			this.u_None.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_None.RightToLeft")));
			this.u_None.Size = ((System.Drawing.Size)(resources.GetObject("u_None.Size")));
			this.u_None.TabIndex = ((int)(resources.GetObject("u_None.TabIndex")));
			this.u_None.Text = resources.GetString("u_None.Text");
			this.u_None.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_None.TextAlign")));
			this.u_None.Visible = ((bool)(resources.GetObject("u_None.Visible")));
			// 
			// u_radioPanel
			// 
			this.u_radioPanel.AccessibleDescription = resources.GetString("u_radioPanel.AccessibleDescription");
			this.u_radioPanel.AccessibleName = resources.GetString("u_radioPanel.AccessibleName");
			this.u_radioPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_radioPanel.Anchor")));
			this.u_radioPanel.AutoScroll = ((bool)(resources.GetObject("u_radioPanel.AutoScroll")));
			this.u_radioPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_radioPanel.AutoScrollMargin")));
			this.u_radioPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_radioPanel.AutoScrollMinSize")));
			this.u_radioPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_radioPanel.BackgroundImage")));
			this.u_radioPanel.Controls.Add(this.u_absoluteRadioButton);
			this.u_radioPanel.Controls.Add(this.u_relativeRadioButton);
			this.u_radioPanel.Controls.Add(this.u_None);
			this.u_radioPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_radioPanel.Dock")));
			this.u_radioPanel.Enabled = ((bool)(resources.GetObject("u_radioPanel.Enabled")));
			this.u_radioPanel.Font = ((System.Drawing.Font)(resources.GetObject("u_radioPanel.Font")));
			this.u_radioPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_radioPanel.ImeMode")));
			this.u_radioPanel.Location = ((System.Drawing.Point)(resources.GetObject("u_radioPanel.Location")));
			this.u_radioPanel.Name = "u_radioPanel";
			this.u_radioPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_radioPanel.RightToLeft")));
			this.u_radioPanel.Size = ((System.Drawing.Size)(resources.GetObject("u_radioPanel.Size")));
			this.u_radioPanel.TabIndex = ((int)(resources.GetObject("u_radioPanel.TabIndex")));
			this.u_radioPanel.Text = resources.GetString("u_radioPanel.Text");
			this.u_radioPanel.Visible = ((bool)(resources.GetObject("u_radioPanel.Visible")));
			// 
			// TimeIntervalSelector
			// 
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.CausesValidation = false;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.u_radioPanel);
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_dialogCommentLabel);
			this.Controls.Add(this.u_EditPanel);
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
			this.Name = "TimeIntervalSelector";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.u_EditPanel.ResumeLayout(false);
			this.u_radioPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void u_okButton_Click(object sender, System.EventArgs e)
		{
			//Keep the dialog open when the relative panel is not valid.
			CancelEventArgs cea = new CancelEventArgs(false);

			// Only the relative panel is validated, and only while relative mode is selected.
			if(u_RelativePanel.Visible)
			{
				u_RelativePanel.OnValidating(this, cea);
			}

			// If the panel set Cancel, the dialog stays open so the user can correct the input.
			if (cea.Cancel == false)
			{
				//exit the dlg when fields are valid.
				DialogResult = DialogResult.OK;
				Close();
			}
		}
	}
}
