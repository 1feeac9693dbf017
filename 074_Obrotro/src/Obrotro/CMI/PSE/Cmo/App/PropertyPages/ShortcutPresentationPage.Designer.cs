using System.Diagnostics.CodeAnalysis;
using System.Resources;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    partial class ShortcutPresentationPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Standard Dispose.
        /// </summary>
        /// <param name="disposing">True if disposing; false otherwise.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated
        /// <summary>
        /// Designer generated method; required method for Designer support - do not modify.
        /// The contents of this method must be kept in sync with the Designer generated code.
        /// The contents of this method are not loc'd however any changes to it must be reviewed for accessibility/usability.
        /// </summary>
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        [SuppressMessage("Obrotro.Security", "CTX0001:ResourcesMustBePRETranslatable", Justification="Control label defined in localizable resx and it's not detected as user visible.")]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShortcutPresentationPage));
            this.iconGroup = new System.Windows.Forms.GroupBox();
            this.u_icon = new System.Windows.Forms.PictureBox();
            this.changeIconButton = new System.Windows.Forms.Button();
            this.iconLabelLbl = new Obrotro.WinFormsControls.Forms.TLabel();
            this.pnFolderLbl = new System.Windows.Forms.Label();
            this.pnFolderTextBox = new System.Windows.Forms.TextBox();
            this.placementGroup = new System.Windows.Forms.GroupBox();
            this.addToClientDesktopCB = new System.Windows.Forms.CheckBox();
            this.startMenuFolderTextBox = new System.Windows.Forms.TextBox();
            this.startMenuFolderLbl = new System.Windows.Forms.Label();
            this.placeUnderProgramsCB = new System.Windows.Forms.CheckBox();
            this.addtoStartMenuCB = new System.Windows.Forms.CheckBox();
            this.moreLinkLbl = new Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.iconGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).BeginInit();
            this.placementGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // iconGroup
            // 
            resources.ApplyResources(this.iconGroup, "iconGroup");
            this.iconGroup.Controls.Add(this.u_icon);
            this.iconGroup.Controls.Add(this.changeIconButton);
            this.iconGroup.Controls.Add(this.iconLabelLbl);
            this.iconGroup.Name = "iconGroup";
            this.iconGroup.TabStop = false;
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
            // 
            // changeIconButton
            // 
            resources.ApplyResources(this.changeIconButton, "changeIconButton");
            this.changeIconButton.Name = "changeIconButton";
            this.changeIconButton.UseVisualStyleBackColor = true;
            this.changeIconButton.Click += new System.EventHandler(this.changeIconButton_Click);
            // 
            // iconLabelLbl
            // 
            this.iconLabelLbl.AccessibleName = null;
            this.iconLabelLbl.BackColor = System.Drawing.SystemColors.Control;
            this.iconLabelLbl.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.iconLabelLbl, "iconLabelLbl");
            this.iconLabelLbl.Name = "iconLabelLbl";
            this.iconLabelLbl.TruncatedToolTipText = null;
            this.iconLabelLbl.UnTruncatedToolTipText = null;
            // 
            // pnFolderLbl
            // 
            resources.ApplyResources(this.pnFolderLbl, "pnFolderLbl");
            this.pnFolderLbl.Name = "pnFolderLbl";
            // 
            // pnFolderTextBox
            // 
            resources.ApplyResources(this.pnFolderTextBox, "pnFolderTextBox");
            this.pnFolderTextBox.Name = "pnFolderTextBox";
            // 
            // placementGroup
            // 
            resources.ApplyResources(this.placementGroup, "placementGroup");
            this.placementGroup.Controls.Add(this.addToClientDesktopCB);
            this.placementGroup.Controls.Add(this.startMenuFolderTextBox);
            this.placementGroup.Controls.Add(this.startMenuFolderLbl);
            this.placementGroup.Controls.Add(this.placeUnderProgramsCB);
            this.placementGroup.Controls.Add(this.addtoStartMenuCB);
            this.placementGroup.Name = "placementGroup";
            this.placementGroup.TabStop = false;
            // 
            // addToClientDesktopCB
            // 
            resources.ApplyResources(this.addToClientDesktopCB, "addToClientDesktopCB");
            this.addToClientDesktopCB.Name = "addToClientDesktopCB";
            this.addToClientDesktopCB.UseVisualStyleBackColor = true;
            // 
            // startMenuFolderTextBox
            // 
            resources.ApplyResources(this.startMenuFolderTextBox, "startMenuFolderTextBox");
            this.startMenuFolderTextBox.Name = "startMenuFolderTextBox";
            // 
            // startMenuFolderLbl
            // 
            resources.ApplyResources(this.startMenuFolderLbl, "startMenuFolderLbl");
            this.startMenuFolderLbl.Name = "startMenuFolderLbl";
            // 
            // placeUnderProgramsCB
            // 
            resources.ApplyResources(this.placeUnderProgramsCB, "placeUnderProgramsCB");
            this.placeUnderProgramsCB.Name = "placeUnderProgramsCB";
            this.placeUnderProgramsCB.UseVisualStyleBackColor = true;
            // 
            // addtoStartMenuCB
            // 
            resources.ApplyResources(this.addtoStartMenuCB, "addtoStartMenuCB");
            this.addtoStartMenuCB.Name = "addtoStartMenuCB";
            this.addtoStartMenuCB.UseVisualStyleBackColor = true;
            // 
            // moreLinkLbl
            // 
            resources.ApplyResources(this.moreLinkLbl, "moreLinkLbl");
            this.moreLinkLbl.Name = "moreLinkLbl";
            this.moreLinkLbl.TabStop = true;
            this.moreLinkLbl.UseCompatibleTextRendering = true;
            // 
            // ShortcutPresentationPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.moreLinkLbl);
            this.Controls.Add(this.placementGroup);
            this.Controls.Add(this.pnFolderTextBox);
            this.Controls.Add(this.pnFolderLbl);
            this.Controls.Add(this.iconGroup);
            this.Name = "ShortcutPresentationPage";
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.iconGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_icon)).EndInit();
            this.placementGroup.ResumeLayout(false);
            this.placementGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Icon Group.
        /// </summary>
        private System.Windows.Forms.GroupBox iconGroup;
        /// <summary>
        /// Label that tells the user why there's no icon or the icon is being provided by default.
        /// </summary>
        private Obrotro.WinFormsControls.Forms.TLabel iconLabelLbl;
        /// <summary>
        /// Button to change the icon of the selected app.
        /// </summary>
        private System.Windows.Forms.Button changeIconButton;
        /// <summary>
        /// Label that goes with the Program Neighborhood Folder Edit box.
        /// </summary>
        private System.Windows.Forms.Label pnFolderLbl;
        /// <summary>
        /// A text box containing the path to the folder in Program Neighborhood to place the application.
        /// </summary>
        protected System.Windows.Forms.TextBox pnFolderTextBox;
        /// <summary>
        /// Placement folder group box.
        /// </summary>
        private System.Windows.Forms.GroupBox placementGroup;
        /// <summary>
        /// Client Desktop CheckBox.
        /// </summary>
        protected System.Windows.Forms.CheckBox addToClientDesktopCB;
        /// <summary>
        /// The start menu folder for the application shortcut.
        /// </summary>
        protected System.Windows.Forms.TextBox startMenuFolderTextBox;
        /// <summary>
        /// Place the shortcut under the Programs folder of the start menu.
        /// </summary>
        protected System.Windows.Forms.CheckBox placeUnderProgramsCB;
        /// <summary>
        /// Add the application to the client start menu.
        /// </summary>
        protected System.Windows.Forms.CheckBox addtoStartMenuCB;
        /// <summary>
        /// The start menu folder label.
        /// </summary>
        protected System.Windows.Forms.Label startMenuFolderLbl;
        /// <summary>
        /// Link to more information page.
        /// </summary>
        private Obrotro.CMI.PSE.Core.CommonUI.Controls.HelpLinkLabel moreLinkLbl;
        /// <summary>
        /// Picture box that holds the icon.
        /// </summary>
        private System.Windows.Forms.PictureBox u_icon;
    }
}
