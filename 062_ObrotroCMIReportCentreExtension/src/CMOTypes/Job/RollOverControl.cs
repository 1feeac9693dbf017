/*
 * Shows either a list of message lines or a summary of a report specification in a read-only rich
 * text box, with two links under it. One link opens a modal dialog that summarises the same
 * specification. The other link saves a copy of the specification if the save dialog returns OK.
 * The text is first loaded in OnLoad and reloaded on font changes only after that, which is what
 * m_loaded tracks. When no messages were given, Summariser writes the summary into the box through
 * a SummaryFormatter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.ReportCentreExtension;
using Obrotro.CMI.ReportCentreExtension.CMOTypes;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.ReportCentreExtension.CMOTypes.Spec;

namespace Obrotro.CMI.ReportCentreExtension.CMOTypes.Job
{
	/// <summary>
	/// Summary description for RollOverControl.
	/// </summary>
	public class RollOverControl : UserControl
	{
		#region Private Member Variables
		
		private ReportSpecification m_spec;
		/// <summary>
		/// When non-null, these lines are shown instead of the specification summary; the spec-only
		/// constructor leaves this null.
		/// </summary>
		private string[] m_messages;
		/// <summary>
		/// Stays false until the first OnLoad, so the Font assignment inside InitializeComponent
		/// does not fill the box before the control is loaded.
		/// </summary>
		private bool m_loaded;
		
		#endregion
		#region Win Form Designer Generated Members
		private Obrotro.WinFormsControls.Forms.ResultPaneRTFBox u_richTextBox;
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_viewFullSpecTLinkLabel;
		private Obrotro.WinFormsControls.Forms.TLinkLabel u_createSpecTLinkLabel;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion
		#region Constructors 
		public RollOverControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The control itself cannot be selected, so clicks and tabbing go to its child
			// controls.
			SetStyle(ControlStyles.Selectable, false);
		}
		public RollOverControl(ReportSpecification spec, string[] messages) : this()
		{
			m_spec = spec;
			// An explicit message array is required here; a control with only a specification must
			// use the other constructor.
			if (messages == null)
			{
				throw new ArgumentNullException();
			}
			m_messages = messages;
		}
		public RollOverControl(ReportSpecification spec) : this()
		{
			m_spec = spec;
		}
		#endregion
		#region Protected Methods
		protected override void OnLoad(EventArgs e)
		{
			// Content is filled before base.OnLoad raises the Load event, and m_loaded is set only
			// after both.
			LoadRichTextBox();
			base.OnLoad(e);
			m_loaded = true;
		}
		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			if (m_loaded)
			{
				LoadRichTextBox();
			}
		}
		protected void LoadRichTextBox()
		{
			//load the results into the rich text box
			u_richTextBox.Clear();
			// Each message is followed by a newline, so {"A","B"} gives two lines and a trailing
			// line break.
			if (m_messages != null)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (string message in m_messages) 
				{
					sb.Append(message).Append(Environment.NewLine);
				}
				u_richTextBox.Text = sb.ToString();
			}
			else 
			{
				// The summariser writes through the formatter straight into the box rather than
				// returning text.
				Summariser summariser = new Summariser(m_spec);
				summariser.Summarise(new SummaryFormatter(u_richTextBox));
			}
		}
		#endregion
		#region Dispose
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
		#endregion
		#region Window ID Generated Designer Code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RollOverControl));
			this.u_richTextBox = new Obrotro.WinFormsControls.Forms.ResultPaneRTFBox();
			this.u_viewFullSpecTLinkLabel = new Obrotro.WinFormsControls.Forms.TLinkLabel();
			this.u_createSpecTLinkLabel = new Obrotro.WinFormsControls.Forms.TLinkLabel();
			this.SuspendLayout();
			// 
			// u_richTextBox
			// 
			this.u_richTextBox.AccessibleDescription = resources.GetString("u_richTextBox.AccessibleDescription");
			this.u_richTextBox.AccessibleName = resources.GetString("u_richTextBox.AccessibleName");
			this.u_richTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_richTextBox.Anchor")));
			this.u_richTextBox.AutoSize = ((bool)(resources.GetObject("u_richTextBox.AutoSize")));
			this.u_richTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_richTextBox.BackgroundImage")));
			this.u_richTextBox.BulletIndent = ((int)(resources.GetObject("u_richTextBox.BulletIndent")));
			this.u_richTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_richTextBox.Dock")));
			this.u_richTextBox.Enabled = ((bool)(resources.GetObject("u_richTextBox.Enabled")));
			this.u_richTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_richTextBox.Font")));
			this.u_richTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_richTextBox.ImeMode")));
			this.u_richTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_richTextBox.Location")));
			this.u_richTextBox.MaxLength = ((int)(resources.GetObject("u_richTextBox.MaxLength")));
			this.u_richTextBox.Multiline = ((bool)(resources.GetObject("u_richTextBox.Multiline")));
			this.u_richTextBox.Name = "u_richTextBox";
			this.u_richTextBox.ReadOnly = true;
			this.u_richTextBox.RightMargin = ((int)(resources.GetObject("u_richTextBox.RightMargin")));
			this.u_richTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_richTextBox.RightToLeft")));
			this.u_richTextBox.ScrollBars = ((System.Windows.Forms.RichTextBoxScrollBars)(resources.GetObject("u_richTextBox.ScrollBars")));
			this.u_richTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_richTextBox.Size")));
			this.u_richTextBox.TabIndex = ((int)(resources.GetObject("u_richTextBox.TabIndex")));
			this.u_richTextBox.Text = resources.GetString("u_richTextBox.Text");
			this.u_richTextBox.Visible = ((bool)(resources.GetObject("u_richTextBox.Visible")));
			this.u_richTextBox.WordWrap = ((bool)(resources.GetObject("u_richTextBox.WordWrap")));
			this.u_richTextBox.ZoomFactor = ((float)(resources.GetObject("u_richTextBox.ZoomFactor")));
			// 
			// u_viewFullSpecTLinkLabel
			// 
			this.u_viewFullSpecTLinkLabel.AccessibleDescription = resources.GetString("u_viewFullSpecTLinkLabel.AccessibleDescription");
			this.u_viewFullSpecTLinkLabel.AccessibleName = resources.GetString("u_viewFullSpecTLinkLabel.AccessibleName");
			this.u_viewFullSpecTLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_viewFullSpecTLinkLabel.Anchor")));
			this.u_viewFullSpecTLinkLabel.AutoSize = ((bool)(resources.GetObject("u_viewFullSpecTLinkLabel.AutoSize")));
			this.u_viewFullSpecTLinkLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_viewFullSpecTLinkLabel.Dock")));
			this.u_viewFullSpecTLinkLabel.Enabled = ((bool)(resources.GetObject("u_viewFullSpecTLinkLabel.Enabled")));
			this.u_viewFullSpecTLinkLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_viewFullSpecTLinkLabel.Font")));
			this.u_viewFullSpecTLinkLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_viewFullSpecTLinkLabel.Image")));
			this.u_viewFullSpecTLinkLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_viewFullSpecTLinkLabel.ImageAlign")));
			this.u_viewFullSpecTLinkLabel.ImageIndex = ((int)(resources.GetObject("u_viewFullSpecTLinkLabel.ImageIndex")));
			this.u_viewFullSpecTLinkLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_viewFullSpecTLinkLabel.ImeMode")));
			this.u_viewFullSpecTLinkLabel.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_viewFullSpecTLinkLabel.LinkArea")));
			this.u_viewFullSpecTLinkLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_viewFullSpecTLinkLabel.Location")));
			this.u_viewFullSpecTLinkLabel.MultiLine = false;
			this.u_viewFullSpecTLinkLabel.Name = "u_viewFullSpecTLinkLabel";
			this.u_viewFullSpecTLinkLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_viewFullSpecTLinkLabel.RightToLeft")));
			this.u_viewFullSpecTLinkLabel.ShowTruncatedTextToolTip = true;
			this.u_viewFullSpecTLinkLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_viewFullSpecTLinkLabel.Size")));
			this.u_viewFullSpecTLinkLabel.TabIndex = ((int)(resources.GetObject("u_viewFullSpecTLinkLabel.TabIndex")));
			this.u_viewFullSpecTLinkLabel.TabStop = true;
			this.u_viewFullSpecTLinkLabel.Text = resources.GetString("u_viewFullSpecTLinkLabel.Text");
			this.u_viewFullSpecTLinkLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_viewFullSpecTLinkLabel.TextAlign")));
			this.u_viewFullSpecTLinkLabel.ToolTip = null;
			this.u_viewFullSpecTLinkLabel.TruncatedToolTipText = resources.GetString("u_viewFullSpecTLinkLabel.TruncatedToolTipText");
			this.u_viewFullSpecTLinkLabel.UText = resources.GetString("u_viewFullSpecTLinkLabel.UText");
			this.u_viewFullSpecTLinkLabel.Visible = ((bool)(resources.GetObject("u_viewFullSpecTLinkLabel.Visible")));
			this.u_viewFullSpecTLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_viewFullSpecTLinkLabel_LinkClicked);
			// 
			// u_createSpecTLinkLabel
			// 
			this.u_createSpecTLinkLabel.AccessibleDescription = resources.GetString("u_createSpecTLinkLabel.AccessibleDescription");
			this.u_createSpecTLinkLabel.AccessibleName = resources.GetString("u_createSpecTLinkLabel.AccessibleName");
			this.u_createSpecTLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_createSpecTLinkLabel.Anchor")));
			this.u_createSpecTLinkLabel.AutoSize = ((bool)(resources.GetObject("u_createSpecTLinkLabel.AutoSize")));
			this.u_createSpecTLinkLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_createSpecTLinkLabel.Dock")));
			this.u_createSpecTLinkLabel.Enabled = ((bool)(resources.GetObject("u_createSpecTLinkLabel.Enabled")));
			this.u_createSpecTLinkLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_createSpecTLinkLabel.Font")));
			this.u_createSpecTLinkLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_createSpecTLinkLabel.Image")));
			this.u_createSpecTLinkLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_createSpecTLinkLabel.ImageAlign")));
			this.u_createSpecTLinkLabel.ImageIndex = ((int)(resources.GetObject("u_createSpecTLinkLabel.ImageIndex")));
			this.u_createSpecTLinkLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_createSpecTLinkLabel.ImeMode")));
			this.u_createSpecTLinkLabel.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_createSpecTLinkLabel.LinkArea")));
			this.u_createSpecTLinkLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_createSpecTLinkLabel.Location")));
			this.u_createSpecTLinkLabel.MultiLine = false;
			this.u_createSpecTLinkLabel.Name = "u_createSpecTLinkLabel";
			this.u_createSpecTLinkLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_createSpecTLinkLabel.RightToLeft")));
			this.u_createSpecTLinkLabel.ShowTruncatedTextToolTip = true;
			this.u_createSpecTLinkLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_createSpecTLinkLabel.Size")));
			this.u_createSpecTLinkLabel.TabIndex = ((int)(resources.GetObject("u_createSpecTLinkLabel.TabIndex")));
			this.u_createSpecTLinkLabel.TabStop = true;
			this.u_createSpecTLinkLabel.Text = resources.GetString("u_createSpecTLinkLabel.Text");
			this.u_createSpecTLinkLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_createSpecTLinkLabel.TextAlign")));
			this.u_createSpecTLinkLabel.ToolTip = null;
			this.u_createSpecTLinkLabel.TruncatedToolTipText = resources.GetString("u_createSpecTLinkLabel.TruncatedToolTipText");
			this.u_createSpecTLinkLabel.UText = resources.GetString("u_createSpecTLinkLabel.UText");
			this.u_createSpecTLinkLabel.Visible = ((bool)(resources.GetObject("u_createSpecTLinkLabel.Visible")));
			this.u_createSpecTLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.u_createSpecTLinkLabel_LinkClicked);
			// 
			// RollOverControl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackColor = System.Drawing.SystemColors.Window;
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.u_createSpecTLinkLabel);
			this.Controls.Add(this.u_viewFullSpecTLinkLabel);
			this.Controls.Add(this.u_richTextBox);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "RollOverControl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		private void u_viewFullSpecTLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//show the full spec in a dialog

			Form form = new Form();
			// The localised title takes the specification name as its argument.
			form.Text = Localisation.LocalisedString.Load("ReportCentre_Global_", "$SpecificationDetailsTitle", m_spec.Name);

			Obrotro.WinFormsControls.Forms.ResultPaneRTFBox rtf = new Obrotro.WinFormsControls.Forms.ResultPaneRTFBox();
			rtf.ReadOnly = true;
			rtf.Dock = DockStyle.Fill;
			rtf.BackColor = SystemColors.Window;

			Summariser summariser = new Summariser(m_spec);
			summariser.Summarise(new SummaryFormatter(rtf));

			form.Controls.Add(rtf);

			//set up a hidden cancel button so the escape key closes the dialog
			Button cancelButton = new Button();
			cancelButton.DialogResult = DialogResult.Cancel;
			// Placed off-screen so it stays out of sight but can still act as CancelButton,
			// letting Escape close the dialog.
			cancelButton.Location = new Point(-100,-100);
			form.Controls.Add(cancelButton);
			form.CancelButton = cancelButton;

			form.MinimizeBox = false;
			form.MaximizeBox = false;
			form.ShowInTaskbar = false;

			form.Size = new Size(640,480);
			form.MinimumSize = new Size(200,100);
			form.FormBorderStyle = FormBorderStyle.FixedDialog;
			form.SizeGripStyle = SizeGripStyle.Show;
			form.Icon = null;

			// Runs modally, so this handler returns only after the dialog is closed.
			form.ShowDialog();
		}

		private void u_createSpecTLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			//create a new spec from a copy of this one
			ReportSpecification spec = ReportSpecification.Copy(m_spec);
			
			//show a copy of the SaveForm and save if all is peachy
			if (new Obrotro.CMI.ReportCentreExtension.UI.Dialogs.SaveForm(spec, Localisation.LocalisedString.LoadGlobal("$NewSpecificationFromTempTitle")).ShowDialog() == DialogResult.OK)
				spec.SaveToFile();
		}

	}
}
