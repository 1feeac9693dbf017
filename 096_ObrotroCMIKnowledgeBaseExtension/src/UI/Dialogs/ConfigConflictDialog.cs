/*
 * Shows a fixed-size modal warning that offers Overwrite or Cancel. Overwrite is the Accept button
 * and returns OK. Cancel is the Cancel button and returns Cancel through its designer-set
 * DialogResult, so Enter and Escape map to those two outcomes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Resources;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;
using Obrotro.CMI.KnowledgeBaseExtension.Types;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Dialogs
{
    /// <summary>
    /// This class represents a dialog box that is displayed when the incoming file has
    /// a different Knowledge Base configuration than the current KB configuration for
    /// the folder.
    /// </summary>
    public class ConfigConflictDialog : BaseForm
    {
        private Obrotro.WinFormsControls.Forms.TLabel u_messageTLabel;
        private System.Windows.Forms.PictureBox u_warningPictureBox;
        private System.Windows.Forms.Button u_overwriteButton;
        private System.Windows.Forms.Button u_cancelButton;
        /// <summary>
        /// Nothing in InitializeComponent assigns this, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// The public constructor for this class.
        /// </summary>
        /// <param name="extension">extension associated with this dialog</param>
        public ConfigConflictDialog(CMIExtension extension) : base(extension)
        {
            // Required for Designer
            InitializeComponent();

            // Replaces the resource-loaded image at runtime with the system exclamation icon,
            // converted to a bitmap.
            u_warningPictureBox.Image = SystemIcons.Exclamation.ToBitmap(); 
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

        /// <summary>
        /// Event handler for when the "Overwrite" button is clicked.
        /// </summary>
        private void u_overwriteButton_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and hands OK back to the ShowDialog
            // caller.
            DialogResult = DialogResult.OK;
        }

        #region Designer generated code
        /// <summary>
        /// ControlBox is false, so the buttons, Enter and Escape are the only ways to close the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigConflictDialog));
			this.u_messageTLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.u_warningPictureBox = new System.Windows.Forms.PictureBox();
			this.u_overwriteButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// u_messageTLabel
			// 
			this.u_messageTLabel.AccessibleDescription = ((string)(resources.GetObject("u_messageTLabel.AccessibleDescription")));
			this.u_messageTLabel.AccessibleName = ((string)(resources.GetObject("u_messageTLabel.AccessibleName")));
			this.u_messageTLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_messageTLabel.Anchor")));
			this.u_messageTLabel.AutoScroll = ((bool)(resources.GetObject("u_messageTLabel.AutoScroll")));
			this.u_messageTLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_messageTLabel.AutoScrollMargin")));
			this.u_messageTLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_messageTLabel.AutoScrollMinSize")));
			this.u_messageTLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_messageTLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_messageTLabel.BackgroundImage")));
			this.u_messageTLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_messageTLabel.Dock")));
			this.u_messageTLabel.Enabled = ((bool)(resources.GetObject("u_messageTLabel.Enabled")));
			this.u_messageTLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_messageTLabel.Font")));
			this.u_messageTLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_messageTLabel.ImeMode")));
			this.u_messageTLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_messageTLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_messageTLabel.Location")));
			this.u_messageTLabel.MultiLine = true;
			this.u_messageTLabel.Name = "u_messageTLabel";
			this.u_messageTLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_messageTLabel.RightToLeft")));
			this.u_messageTLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_messageTLabel.Size")));
			this.u_messageTLabel.TabIndex = ((int)(resources.GetObject("u_messageTLabel.TabIndex")));
			this.u_messageTLabel.TruncatedToolTipText = resources.GetString("u_messageTLabel.TruncatedToolTipText");
			this.u_messageTLabel.UnTruncatedToolTipText = resources.GetString("u_messageTLabel.UnTruncatedToolTipText");
			this.u_messageTLabel.UText = resources.GetString("u_messageTLabel.UText");
			this.u_messageTLabel.Visible = ((bool)(resources.GetObject("u_messageTLabel.Visible")));
			// 
			// u_warningPictureBox
			// 
			this.u_warningPictureBox.AccessibleDescription = ((string)(resources.GetObject("u_warningPictureBox.AccessibleDescription")));
			this.u_warningPictureBox.AccessibleName = ((string)(resources.GetObject("u_warningPictureBox.AccessibleName")));
			this.u_warningPictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_warningPictureBox.Anchor")));
			this.u_warningPictureBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_warningPictureBox.BackgroundImage")));
			this.u_warningPictureBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_warningPictureBox.Dock")));
			this.u_warningPictureBox.Enabled = ((bool)(resources.GetObject("u_warningPictureBox.Enabled")));
			this.u_warningPictureBox.Font = ((System.Drawing.Font)(resources.GetObject("u_warningPictureBox.Font")));
			this.u_warningPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("u_warningPictureBox.Image")));
			this.u_warningPictureBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_warningPictureBox.ImeMode")));
			this.u_warningPictureBox.Location = ((System.Drawing.Point)(resources.GetObject("u_warningPictureBox.Location")));
			this.u_warningPictureBox.Name = "u_warningPictureBox";
			this.u_warningPictureBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_warningPictureBox.RightToLeft")));
			this.u_warningPictureBox.Size = ((System.Drawing.Size)(resources.GetObject("u_warningPictureBox.Size")));
			this.u_warningPictureBox.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("u_warningPictureBox.SizeMode")));
			this.u_warningPictureBox.TabIndex = ((int)(resources.GetObject("u_warningPictureBox.TabIndex")));
			this.u_warningPictureBox.TabStop = false;
			this.u_warningPictureBox.Text = resources.GetString("u_warningPictureBox.Text");
			this.u_warningPictureBox.Visible = ((bool)(resources.GetObject("u_warningPictureBox.Visible")));
			// 
			// u_overwriteButton
			// 
			this.u_overwriteButton.AccessibleDescription = ((string)(resources.GetObject("u_overwriteButton.AccessibleDescription")));
			this.u_overwriteButton.AccessibleName = ((string)(resources.GetObject("u_overwriteButton.AccessibleName")));
			this.u_overwriteButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_overwriteButton.Anchor")));
			this.u_overwriteButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_overwriteButton.BackgroundImage")));
			this.u_overwriteButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_overwriteButton.Dock")));
			this.u_overwriteButton.Enabled = ((bool)(resources.GetObject("u_overwriteButton.Enabled")));
			this.u_overwriteButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_overwriteButton.FlatStyle")));
			this.u_overwriteButton.Font = ((System.Drawing.Font)(resources.GetObject("u_overwriteButton.Font")));
			this.u_overwriteButton.Image = ((System.Drawing.Image)(resources.GetObject("u_overwriteButton.Image")));
			this.u_overwriteButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_overwriteButton.ImageAlign")));
			this.u_overwriteButton.ImageIndex = ((int)(resources.GetObject("u_overwriteButton.ImageIndex")));
			this.u_overwriteButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_overwriteButton.ImeMode")));
			this.u_overwriteButton.Location = ((System.Drawing.Point)(resources.GetObject("u_overwriteButton.Location")));
			this.u_overwriteButton.Name = "u_overwriteButton";
			this.u_overwriteButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_overwriteButton.RightToLeft")));
			this.u_overwriteButton.Size = ((System.Drawing.Size)(resources.GetObject("u_overwriteButton.Size")));
			this.u_overwriteButton.TabIndex = ((int)(resources.GetObject("u_overwriteButton.TabIndex")));
			this.u_overwriteButton.Text = resources.GetString("u_overwriteButton.Text");
			this.u_overwriteButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_overwriteButton.TextAlign")));
			this.u_overwriteButton.Visible = ((bool)(resources.GetObject("u_overwriteButton.Visible")));
			this.u_overwriteButton.Click += new System.EventHandler(this.u_overwriteButton_Click);
			// 
			// u_cancelButton
			// 
			this.u_cancelButton.AccessibleDescription = ((string)(resources.GetObject("u_cancelButton.AccessibleDescription")));
			this.u_cancelButton.AccessibleName = ((string)(resources.GetObject("u_cancelButton.AccessibleName")));
			this.u_cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_cancelButton.Anchor")));
			this.u_cancelButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_cancelButton.BackgroundImage")));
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
			// ConfigConflictDialog
			// 
			this.AcceptButton = this.u_overwriteButton;
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.ControlBox = false;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.u_cancelButton,
																		  this.u_overwriteButton,
																		  this.u_warningPictureBox,
																		  this.u_messageTLabel});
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
			this.Name = "ConfigConflictDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

        }
        #endregion
    }
}
