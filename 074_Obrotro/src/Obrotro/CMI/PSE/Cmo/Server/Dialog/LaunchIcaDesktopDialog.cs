/*
 * A modal OK/Cancel dialog that shows a warning message with an icon above an embedded
 * LaunchIcaClientOptionsControl, and passes on that control's width, height, colour depth and
 * encryption choices. OK and Cancel carry DialogResult values and are the form's accept and cancel
 * buttons, so Enter and Escape close it with the matching result. Callers read the four properties
 * after ShowDialog returns OK. The constructor runs InitializeComponent first because every later
 * step touches controls it creates.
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
    [SuppressUTOnClass(UTTypes.Encryption, "Encryption types are truly common")]
    public class LaunchIcaDesktopDialog : Form
    {
        //------------------------------------------------//
        /// <summary>
        ///  ctor 
        /// </summary>
        //------------------------------------------------//
        public LaunchIcaDesktopDialog()
        {
            this.InitializeComponent();

            // InitializeComponent sets AccessibleName to null before applying resources, so it is
            // filled here from the label's UText after the resource text is in place.
            this.warningLbl.AccessibleName = this.warningLbl.UText;
            // The warning image is taken from the icon service cache as the small IconId.Warning
            // icon in its depth4 variant.
            this.pictureBox1.Image = ServiceManager.Services.ResIcon.GetCachedImage( IconId.Warning, IconType.SmallIcon, IconColorDepth.depth4 );
            // Registers OK and Cancel together with ButtonHandler; both must already exist, hence
            // the call after InitializeComponent.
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
                // Each of these four properties forwards to the embedded control and returns
                // whatever it currently shows, so reading before the user edits anything gives its
                // defaults, 800 by 600.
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
                // Returns the selected EncryptionItem's level; the embedded control always has one
                // selected from its constructor.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchIcaDesktopDialog));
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
            // LaunchIcaDesktopDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.CancelButton = this.cancelButton;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.launchIcaClientOptionsControl1);
            this.Controls.Add(this.warningLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LaunchIcaDesktopDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private Obrotro.WinFormsControls.Forms.TLabel warningLbl;
        /// <summary>
        /// The embedded control that owns all four launch settings; this form keeps no copies of
        /// them.
        /// </summary>
        private LaunchIcaClientOptionsControl launchIcaClientOptionsControl1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
