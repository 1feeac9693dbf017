using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Obrotro.CMI.PSE.CommonUI.Controls;
using Obrotro.CMI.PSE.Core.CommonUI.Controls;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.PSE.Cmo.App.PropertyPages
{
    public partial class StreamedLocationPage
    {
        private IContainer components;
        private Label packageAddressLbl;
        private Button browseButton;
        private Label applicationLbl;
        private TLabel warningLbl;
        private Label argsLbl;
        protected TextBox argsTB;
        protected TextBox packageAddress;
        private HelpLinkLabel linkLabel1;
        protected ImageCombo packageAppCombo;
        private PictureBox u_icon;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(StreamedLocationPage));
            this.packageAddressLbl = new Label();
            this.browseButton = new Button();
            this.applicationLbl = new Label();
            this.warningLbl = new TLabel();
            this.argsLbl = new Label();
            this.argsTB = new TextBox();
            this.packageAddress = new TextBox();
            this.packageAppCombo = new ImageCombo();
            this.linkLabel1 = new HelpLinkLabel(this.components);
            this.u_icon = new PictureBox();
            ((ISupportInitialize)(this.errorProvider)).BeginInit();
            ((ISupportInitialize)(this.u_icon)).BeginInit();
            this.SuspendLayout();
            // 
            // packageAddressLbl
            // 
            resources.ApplyResources(this.packageAddressLbl, "packageAddressLbl");
            this.packageAddressLbl.Name = "packageAddressLbl";
            // 
            // browseButton
            // 
            resources.ApplyResources(this.browseButton, "browseButton");
            this.browseButton.Name = "browseButton";
            this.browseButton.UseVisualStyleBackColor = true;
            this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
            // 
            // applicationLbl
            // 
            resources.ApplyResources(this.applicationLbl, "applicationLbl");
            this.applicationLbl.Name = "applicationLbl";
            // 
            // warningLbl
            // 
            this.warningLbl.AccessibleName = null;
            resources.ApplyResources(this.warningLbl, "warningLbl");
            this.warningLbl.BackColor = SystemColors.Control;
            this.warningLbl.LinkArea = new LinkArea(0, 0);
            this.warningLbl.MultiLine = true;
            this.warningLbl.Name = "warningLbl";
            this.warningLbl.TruncatedToolTipText = null;
            this.warningLbl.UnTruncatedToolTipText = null;
            // 
            // argsLbl
            // 
            resources.ApplyResources(this.argsLbl, "argsLbl");
            this.argsLbl.Name = "argsLbl";
            // 
            // argsTB
            // 
            resources.ApplyResources(this.argsTB, "argsTB");
            this.argsTB.Name = "argsTB";
            // 
            // packageAddress
            // 
            resources.ApplyResources(this.packageAddress, "packageAddress");
            this.packageAddress.Name = "packageAddress";
            this.packageAddress.TextChanged += new System.EventHandler(this.packageAddress_TextChanged);
            // 
            // packageAppCombo
            // 
            resources.ApplyResources(this.packageAppCombo, "packageAppCombo");
            this.packageAppCombo.DrawMode = DrawMode.OwnerDrawFixed;
            this.packageAppCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            this.packageAppCombo.FormattingEnabled = true;
            this.packageAppCombo.ImageList = null;
            this.packageAppCombo.Name = "packageAppCombo";
            this.packageAppCombo.SelectedIndexChanged += new System.EventHandler(this.packageAppCombo_SelectedIndexChanged);
            this.packageAppCombo.DropDown += new System.EventHandler(this.packageAppCombo_DropDown);
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.UseCompatibleTextRendering = true;
            // 
            // u_icon
            // 
            resources.ApplyResources(this.u_icon, "u_icon");
            this.u_icon.Name = "u_icon";
            this.u_icon.TabStop = false;
            // 
            // StreamedLocationPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.u_icon);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.packageAppCombo);
            this.Controls.Add(this.packageAddress);
            this.Controls.Add(this.argsTB);
            this.Controls.Add(this.argsLbl);
            this.Controls.Add(this.warningLbl);
            this.Controls.Add(this.applicationLbl);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.packageAddressLbl);
            this.Name = "StreamedLocationPage";
            ((ISupportInitialize)(this.errorProvider)).EndInit();
            ((ISupportInitialize)(this.u_icon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
