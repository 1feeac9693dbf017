/*
 * Modal warning dialog that shows a large warning icon, a multi-line message and a check box,
 * closed by one OK button that serves as both the accept and the cancel button. After the dialog
 * closes, the caller reads DontShow to learn whether the box was checked.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;


namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    public class XmlTrustWarningDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private Obrotro.WinFormsControls.Forms.TLabel warningLbl;
        private System.Windows.Forms.CheckBox dontShowCB;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.PictureBox pictureBox1;

        public XmlTrustWarningDialog()
        {
            this.InitializeComponent();
            Obrotro.CMI.PSE.Core.Classes.ButtonHandler.HookAllButtons(this);

            // FB 186123: Failed 508 Compliance in the PSE
            // need to constructor set the AccessibleName
            this.warningLbl.AccessibleName = this.warningLbl.UText;

            this.pictureBox1.Image = ServiceManager.Services.ResIcon.GetCachedImage(IconId.Warning, IconType.Large, IconColorDepth.Depth32);
        }

        /// <summary>
        /// Reflects the check box state, which is final once ShowDialog has returned.
        /// </summary>
        public bool DontShow
        {
            get{ return dontShowCB.Checked; }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XmlTrustWarningDialog));
            this.warningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.dontShowCB = new System.Windows.Forms.CheckBox();
            this.okButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // warningLbl
            // 
            this.warningLbl.AccessibleName = null;
            resources.ApplyResources(this.warningLbl, "warningLbl");
            this.warningLbl.BackColor = System.Drawing.SystemColors.Control;
            this.warningLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.warningLbl.MultiLine = true;
            this.warningLbl.Name = "warningLbl";
            this.warningLbl.TruncatedToolTipText = null;
            this.warningLbl.UnTruncatedToolTipText = null;
            // 
            // dontShowCB
            // 
            resources.ApplyResources(this.dontShowCB, "dontShowCB");
            this.dontShowCB.Name = "dontShowCB";
            this.dontShowCB.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // XmlTrustWarningDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.dontShowCB);
            this.Controls.Add(this.warningLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "XmlTrustWarningDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

    }
}
