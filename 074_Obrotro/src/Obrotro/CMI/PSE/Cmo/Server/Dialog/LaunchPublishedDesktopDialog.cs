/*
 * A modal dialog for choosing a published desktop from a list the caller supplies, together with
 * the ICA client options from the embedded LaunchIcaClientOptionsControl. PopulateApps must be
 * called before the dialog is shown. It rebuilds the image combo, putting each AppCmo's small icon
 * into a fresh ImageList and adding an AppComboItem that keeps the app and its icon index. App
 * returns the chosen AppCmo, and the other properties forward to the options control. Dispose also
 * frees the ImageList that PopulateApps built, because that list is not held by the components
 * container.
 */
using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;

using Obrotro.CMI.PSE.Cmo.App;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.ServiceManager;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CpsSdk;

namespace Obrotro.CMI.PSE.Cmo.Server.Dialog
{
    [SuppressUTOnClass(UTTypes.Encryption, "Encryption types are truly common")]
    public class LaunchPublishedDesktopDialog : Form
    {
        //--------------------------------------------------//
        /// <summary>
        /// ctor
        /// </summary>
        //--------------------------------------------------//
        public LaunchPublishedDesktopDialog()
        {
            InitializeComponent();

            ButtonHandler.CreateButtonGroup(okButton, cancelButton);
        }

        //--------------------------------------------------//
        /// <summary>
        /// Populate combo box with list of applications
        /// provided.
        /// </summary>
        //--------------------------------------------------//
        public void PopulateApps(CollectionOfICmo apps)
        {
            if (apps == null)
            {
                throw new ArgumentNullException("apps");
            }

            // The old list is kept so it can be disposed only after the combo points at the new
            // one, so the combo never refers to a disposed ImageList.
            ImageList previousImages = this.desktopCombo.ImageList;
            ImageList images = new ImageList();
            {
                // 32-bit depth keeps each icon's alpha channel when it is copied into the list.
                images.ColorDepth = ColorDepth.Depth32Bit;
                // Items are cleared before the list swap so that no old item's image index refers
                // to the new, differently ordered list.
                this.desktopCombo.Items.Clear();
                this.desktopCombo.ImageList = images;
                if (previousImages != null)
                {
                    previousImages.Dispose();
                }

                foreach (ICmo icmo in apps)
                {
                    // Every element must be an AppCmo. Any other ICmo makes this cast throw
                    // InvalidCastException partway through, leaving the combo holding only the
                    // items added so far.
                    AppCmo app = (AppCmo)icmo;
                    images.Images.Add(app.SmallIcon);
                    // Count - 1 is the index of the icon just added: the third app brings Count to
                    // 3 and gets index 2, so item order and icon order stay in step.
                    this.desktopCombo.Items.Add(new AppComboItem(app, images.Images.Count - 1));
                }
            }

            // Selects the first app. With an empty collection the combo has no items and this
            // assignment throws ArgumentOutOfRangeException, so callers must pass at least one
            // app.
            this.desktopCombo.SelectedIndex = 0;
        }

        //--------------------------------------------------//
        /// <summary>
        /// The app user has selected
        /// </summary>
        //--------------------------------------------------//
        public AppCmo App
        {
            get
            {
                // Meaningful only after PopulateApps has set a selection; before that SelectedItem
                // is null.
                return ((AppComboItem)this.desktopCombo.SelectedItem).App;
            }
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
        public EncryptionLevel EncryptionLevel
        {
            get
            {
                // Forwarded from the options control, which never offers Encryption_Unknown.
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
            // The ImageList created in PopulateApps belongs to no container, so it is disposed
            // explicitly here; the previous list was already disposed when it was replaced.
            if ( disposing && (desktopCombo != null) && (desktopCombo.ImageList != null) )
            {
                desktopCombo.ImageList.Dispose();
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
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LaunchPublishedDesktopDialog));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.desktopLbl = new System.Windows.Forms.Label();
            this.desktopCombo = new Obrotro.CMI.PSE.CommonUI.Controls.ImageCombo();
            this.launchIcaClientOptionsControl1 = new Obrotro.CMI.PSE.Cmo.Server.Dialog.LaunchIcaClientOptionsControl();
            this.SuspendLayout();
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
            // desktopLbl
            // 
            resources.ApplyResources(this.desktopLbl, "desktopLbl");
            this.desktopLbl.Name = "desktopLbl";
            // 
            // desktopCombo
            // 
            resources.ApplyResources(this.desktopCombo, "desktopCombo");
            this.desktopCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.desktopCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.desktopCombo.FormattingEnabled = true;
            this.desktopCombo.ImageList = null;
            this.desktopCombo.Name = "desktopCombo";
            // 
            // launchIcaClientOptionsControl1
            // 
            resources.ApplyResources(this.launchIcaClientOptionsControl1, "launchIcaClientOptionsControl1");
            this.launchIcaClientOptionsControl1.Name = "launchIcaClientOptionsControl1";
            // 
            // LaunchPublishedDesktopDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.desktopCombo);
            this.Controls.Add(this.desktopLbl);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.launchIcaClientOptionsControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LaunchPublishedDesktopDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private LaunchIcaClientOptionsControl launchIcaClientOptionsControl1;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Label desktopLbl;
        /// <summary>
        /// Owner-drawn combo whose ImageList is replaced on every PopulateApps call.
        /// </summary>
        private Obrotro.CMI.PSE.CommonUI.Controls.ImageCombo desktopCombo;

        /// <summary>
        /// A combo entry that displays the app's Name next to the icon at imageIndex and keeps the
        /// AppCmo for the App property.
        /// </summary>
        private class AppComboItem : ImageComboItem
        {
            private AppCmo app;

            public AppComboItem(AppCmo app, int imageIndex)
                : base(app.Name, imageIndex)
            {
                this.app = app;
            }

            public AppCmo App
            {
                get
                {
                    return app;
                }
            }
        }
    }
}
