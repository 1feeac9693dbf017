/*
 * A modal OK/Cancel dialog for the remote console launch. It shows a warning with an icon above an
 * embedded LaunchIcaClientOptionsControl and exposes that control's size, colour depth and
 * encryption choices as its own properties. It matches the desktop launch dialog except that its
 * layout scales by font instead of inheriting the scale mode. Callers such as
 * LaunchIcaRemoteConsoleTask read the properties only after ShowDialog returns OK, which the OK
 * button, or Enter as the accept key, produces.
 */
using System.Windows.Forms;

using Obrotro.WinFormsControls.Forms;

using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.BaseClasses;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using ServiceManager = Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    [SuppressUTOnClass( UTTypes.Encryption, "Encryption types are truly common" )]
    public class LaunchIcaRemoteConsoleDialog : Form
    {
        //------------------------------------------------//
        /// <summary>
        ///  ctor 
        /// </summary>
        //------------------------------------------------//
        public LaunchIcaRemoteConsoleDialog()
        {
            this.InitializeComponent();

            // The label's AccessibleName is cleared in InitializeComponent, so it is set here from
            // UText once the resources have supplied the text.
            this.warningLbl.AccessibleName = this.warningLbl.UText;
            // Loads the small warning icon, depth4 variant, from the cached icon service into the
            // picture box beside the message.
            this.pictureBox1.Image = ServiceManager.Services.ResIcon.GetCachedImage( IconId.Warning, IconType.SmallIcon, IconColorDepth.depth4 );
            // Groups the two dialog buttons through ButtonHandler; this must follow
            // InitializeComponent, which creates them.
            ButtonHandler.CreateButtonGroup( this.okButton, this.cancelButton );
        }

        //------------------------------------------------//
        /// <summary>
        /// width user has entered
        /// </summary>
        //------------------------------------------------//
        public int UserWidth
        {
            get
            {
                // Forwarded from the embedded control, whose spinner limits the width to 320..8192
                // pixels.
                return this.launchIcaClientOptionsControl1.UserWidth;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// height user has entered
        /// </summary>
        //------------------------------------------------//
        public int UserHeight
        {
            get
            {
                // Forwarded from the embedded control, whose spinner limits the height to
                // 200..8192 pixels.
                return this.launchIcaClientOptionsControl1.UserHeight;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// encryption user has selected
        /// </summary>
        //------------------------------------------------//
        public Cmo.App.CustomTypes.EncryptionLevel EncryptionLevel
        {
            get
            {
                // Forwarded value of the embedded encryption list; it is never Encryption_Unknown,
                // because that value is not offered.
                return this.launchIcaClientOptionsControl1.EncryptionLevel;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// color depth user has selected
        /// </summary>
        //------------------------------------------------//
        public CpsSdk.Common.ColorDepths ColorDepths
        {
            get
            {
                // Forwarded colour depth, never DepthUnknown, because the embedded control leaves
                // that value out of its list.
                return this.launchIcaClientOptionsControl1.ColorDepths;
            }
        }

        //------------------------------------------------//
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// true if managed resources should be disposed;
        /// otherwise, false.
        /// </param>
        //------------------------------------------------//
        protected override void
        Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Forms Designer generated code

        //------------------------------------------------//
        /// <summary>
        /// Required method for Designer support - do not
        /// modify the contents of this method with the
        /// code editor.
        /// </summary>
        //------------------------------------------------//
        private void
        InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchIcaRemoteConsoleDialog));
            this.warningLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.launchIcaClientOptionsControl1 = new Obrotro.CMI.PSE.Cmo.Server.Dialog.LaunchIcaClientOptionsControl();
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
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Name = "okButton";
            this.okButton.UseVisualStyleBackColor = true;
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // launchIcaClientOptionsControl1
            // 
            resources.ApplyResources(this.launchIcaClientOptionsControl1, "launchIcaClientOptionsControl1");
            this.launchIcaClientOptionsControl1.Name = "launchIcaClientOptionsControl1";
            // 
            // LaunchIcaRemoteConsoleDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.launchIcaClientOptionsControl1);
            this.Controls.Add(this.warningLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LaunchIcaRemoteConsoleDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components = null;
        private Obrotro.WinFormsControls.Forms.TLabel warningLbl;
        /// <summary>
        /// Supplies every launch setting this dialog exposes.
        /// </summary>
        private LaunchIcaClientOptionsControl launchIcaClientOptionsControl1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.PictureBox pictureBox1;

    }
}
