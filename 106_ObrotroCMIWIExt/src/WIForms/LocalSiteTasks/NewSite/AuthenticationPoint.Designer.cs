namespace Obrotro.CMI.WIExt.WIForms.LocalSiteTasks.NewSite
{
    partial class AuthenticationPoint
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AuthenticationPoint));
            this.u_locationCombo = new System.Windows.Forms.ComboBox();
            this.u_assistiveTextLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_returnURLtextBox = new System.Windows.Forms.TextBox();
            this.u_3rdPartyPanel = new System.Windows.Forms.Panel();
            this.u_arrowPicture = new System.Windows.Forms.PictureBox();
            this.u_webServerLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_3rdPartyLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_WebServerPicture2 = new System.Windows.Forms.PictureBox();
            this.u_3rdPartyPicture = new System.Windows.Forms.PictureBox();
            this.u_accessGatewayPanel = new System.Windows.Forms.Panel();
            this.u_arrowPicture2 = new System.Windows.Forms.PictureBox();
            this.u_webServerPicture3 = new System.Windows.Forms.PictureBox();
            this.u_accessGatewayLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_webServerLabel3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_accessGatewayPicture = new System.Windows.Forms.PictureBox();
            this.u_webInterfacePanel = new System.Windows.Forms.Panel();
            this.tLabel2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_webServerPicture = new System.Windows.Forms.PictureBox();
            this.tLabel3 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_fedServiceExampleLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_fedServiceURLtextBox = new System.Windows.Forms.TextBox();
            this.u_ADFSpanel = new System.Windows.Forms.Panel();
            this.u_arrowPicture4 = new System.Windows.Forms.PictureBox();
            this.u_adfsFedServLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_webServerLabel2 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_arrowPicture3 = new System.Windows.Forms.PictureBox();
            this.u_webServerPicture4 = new System.Windows.Forms.PictureBox();
            this.u_ADFSfedServPicture = new System.Windows.Forms.PictureBox();
            this.u_adfsAccPartPicture = new System.Windows.Forms.PictureBox();
            this.u_adfsAccPartLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_returnURLlabel = new System.Windows.Forms.Label();
            this.u_fedServiceURLlabel = new System.Windows.Forms.Label();
            this.u_flowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.u_keyPanel = new System.Windows.Forms.Panel();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.u_locationLabel = new System.Windows.Forms.Label();
            this.u_adfsNotSupportedWarning = new Obrotro.CMI.WIExt.Forms.Controls.IconMessage();
            this.u_3rdPartyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_WebServerPicture2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_3rdPartyPicture)).BeginInit();
            this.u_accessGatewayPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_webServerPicture3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_accessGatewayPicture)).BeginInit();
            this.u_webInterfacePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_webServerPicture)).BeginInit();
            this.u_ADFSpanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_webServerPicture4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_ADFSfedServPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_adfsAccPartPicture)).BeginInit();
            this.u_flowLayoutPanel.SuspendLayout();
            this.u_keyPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // u_locationCombo
            // 
            this.u_locationCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.u_locationCombo.FormattingEnabled = true;
            resources.ApplyResources(this.u_locationCombo, "u_locationCombo");
            this.u_locationCombo.Name = "u_locationCombo";
            this.u_locationCombo.SelectedIndexChanged += new System.EventHandler(this.u_locationCombo_SelectedIndexChanged);
            // 
            // u_assistiveTextLabel
            // 
            this.u_assistiveTextLabel.AccessibleName = null;
            this.u_assistiveTextLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_assistiveTextLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_assistiveTextLabel, "u_assistiveTextLabel");
            this.u_assistiveTextLabel.MultiLine = true;
            this.u_assistiveTextLabel.Name = "u_assistiveTextLabel";
            this.u_assistiveTextLabel.TruncatedToolTipText = null;
            this.u_assistiveTextLabel.UnTruncatedToolTipText = null;
            // 
            // u_returnURLtextBox
            // 
            resources.ApplyResources(this.u_returnURLtextBox, "u_returnURLtextBox");
            this.u_returnURLtextBox.Name = "u_returnURLtextBox";
            // 
            // u_3rdPartyPanel
            // 
            this.u_3rdPartyPanel.BackColor = System.Drawing.Color.White;
            this.u_3rdPartyPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_3rdPartyPanel.Controls.Add(this.u_arrowPicture);
            this.u_3rdPartyPanel.Controls.Add(this.u_webServerLabel1);
            this.u_3rdPartyPanel.Controls.Add(this.u_3rdPartyLabel);
            this.u_3rdPartyPanel.Controls.Add(this.u_WebServerPicture2);
            this.u_3rdPartyPanel.Controls.Add(this.u_3rdPartyPicture);
            resources.ApplyResources(this.u_3rdPartyPanel, "u_3rdPartyPanel");
            this.u_3rdPartyPanel.Name = "u_3rdPartyPanel";
            // 
            // u_arrowPicture
            // 
            resources.ApplyResources(this.u_arrowPicture, "u_arrowPicture");
            this.u_arrowPicture.Name = "u_arrowPicture";
            this.u_arrowPicture.TabStop = false;
            // 
            // u_webServerLabel1
            // 
            this.u_webServerLabel1.AccessibleName = null;
            this.u_webServerLabel1.BackColor = System.Drawing.Color.White;
            this.u_webServerLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_webServerLabel1, "u_webServerLabel1");
            this.u_webServerLabel1.Name = "u_webServerLabel1";
            this.u_webServerLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_webServerLabel1.TruncatedToolTipText = null;
            this.u_webServerLabel1.UnTruncatedToolTipText = null;
            // 
            // u_3rdPartyLabel
            // 
            this.u_3rdPartyLabel.AccessibleName = null;
            this.u_3rdPartyLabel.BackColor = System.Drawing.Color.White;
            this.u_3rdPartyLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_3rdPartyLabel, "u_3rdPartyLabel");
            this.u_3rdPartyLabel.MultiLine = true;
            this.u_3rdPartyLabel.Name = "u_3rdPartyLabel";
            this.u_3rdPartyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_3rdPartyLabel.TruncatedToolTipText = null;
            this.u_3rdPartyLabel.UnTruncatedToolTipText = null;
            // 
            // u_WebServerPicture2
            // 
            resources.ApplyResources(this.u_WebServerPicture2, "u_WebServerPicture2");
            this.u_WebServerPicture2.Name = "u_WebServerPicture2";
            this.u_WebServerPicture2.TabStop = false;
            // 
            // u_3rdPartyPicture
            // 
            resources.ApplyResources(this.u_3rdPartyPicture, "u_3rdPartyPicture");
            this.u_3rdPartyPicture.Name = "u_3rdPartyPicture";
            this.u_3rdPartyPicture.TabStop = false;
            // 
            // u_accessGatewayPanel
            // 
            this.u_accessGatewayPanel.BackColor = System.Drawing.Color.White;
            this.u_accessGatewayPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_accessGatewayPanel.Controls.Add(this.u_arrowPicture2);
            this.u_accessGatewayPanel.Controls.Add(this.u_webServerPicture3);
            this.u_accessGatewayPanel.Controls.Add(this.u_accessGatewayLabel);
            this.u_accessGatewayPanel.Controls.Add(this.u_webServerLabel3);
            this.u_accessGatewayPanel.Controls.Add(this.u_accessGatewayPicture);
            resources.ApplyResources(this.u_accessGatewayPanel, "u_accessGatewayPanel");
            this.u_accessGatewayPanel.Name = "u_accessGatewayPanel";
            // 
            // u_arrowPicture2
            // 
            resources.ApplyResources(this.u_arrowPicture2, "u_arrowPicture2");
            this.u_arrowPicture2.Name = "u_arrowPicture2";
            this.u_arrowPicture2.TabStop = false;
            // 
            // u_webServerPicture3
            // 
            resources.ApplyResources(this.u_webServerPicture3, "u_webServerPicture3");
            this.u_webServerPicture3.Name = "u_webServerPicture3";
            this.u_webServerPicture3.TabStop = false;
            // 
            // u_accessGatewayLabel
            // 
            this.u_accessGatewayLabel.AccessibleName = null;
            this.u_accessGatewayLabel.BackColor = System.Drawing.Color.White;
            this.u_accessGatewayLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_accessGatewayLabel, "u_accessGatewayLabel");
            this.u_accessGatewayLabel.Name = "u_accessGatewayLabel";
            this.u_accessGatewayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_accessGatewayLabel.TruncatedToolTipText = null;
            this.u_accessGatewayLabel.UnTruncatedToolTipText = null;
            // 
            // u_webServerLabel3
            // 
            this.u_webServerLabel3.AccessibleName = null;
            this.u_webServerLabel3.BackColor = System.Drawing.Color.White;
            this.u_webServerLabel3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_webServerLabel3, "u_webServerLabel3");
            this.u_webServerLabel3.Name = "u_webServerLabel3";
            this.u_webServerLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_webServerLabel3.TruncatedToolTipText = null;
            this.u_webServerLabel3.UnTruncatedToolTipText = null;
            // 
            // u_accessGatewayPicture
            // 
            resources.ApplyResources(this.u_accessGatewayPicture, "u_accessGatewayPicture");
            this.u_accessGatewayPicture.Name = "u_accessGatewayPicture";
            this.u_accessGatewayPicture.TabStop = false;
            // 
            // u_webInterfacePanel
            // 
            this.u_webInterfacePanel.BackColor = System.Drawing.Color.White;
            this.u_webInterfacePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_webInterfacePanel.Controls.Add(this.tLabel2);
            this.u_webInterfacePanel.Controls.Add(this.u_webServerPicture);
            resources.ApplyResources(this.u_webInterfacePanel, "u_webInterfacePanel");
            this.u_webInterfacePanel.Name = "u_webInterfacePanel";
            // 
            // tLabel2
            // 
            this.tLabel2.AccessibleName = null;
            this.tLabel2.BackColor = System.Drawing.Color.White;
            this.tLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel2, "tLabel2");
            this.tLabel2.Name = "tLabel2";
            this.tLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.tLabel2.TruncatedToolTipText = null;
            this.tLabel2.UnTruncatedToolTipText = null;
            // 
            // u_webServerPicture
            // 
            resources.ApplyResources(this.u_webServerPicture, "u_webServerPicture");
            this.u_webServerPicture.Name = "u_webServerPicture";
            this.u_webServerPicture.TabStop = false;
            // 
            // tLabel3
            // 
            this.tLabel3.AccessibleName = null;
            this.tLabel3.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tLabel3.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.tLabel3, "tLabel3");
            this.tLabel3.Name = "tLabel3";
            this.tLabel3.TruncatedToolTipText = null;
            this.tLabel3.UnTruncatedToolTipText = null;
            // 
            // u_fedServiceExampleLabel
            // 
            this.u_fedServiceExampleLabel.AccessibleName = null;
            this.u_fedServiceExampleLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_fedServiceExampleLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_fedServiceExampleLabel, "u_fedServiceExampleLabel");
            this.u_fedServiceExampleLabel.MultiLine = true;
            this.u_fedServiceExampleLabel.Name = "u_fedServiceExampleLabel";
            this.u_fedServiceExampleLabel.TruncatedToolTipText = null;
            this.u_fedServiceExampleLabel.UnTruncatedToolTipText = null;
            // 
            // u_fedServiceURLtextBox
            // 
            resources.ApplyResources(this.u_fedServiceURLtextBox, "u_fedServiceURLtextBox");
            this.u_fedServiceURLtextBox.Name = "u_fedServiceURLtextBox";
            // 
            // u_ADFSpanel
            // 
            this.u_ADFSpanel.BackColor = System.Drawing.Color.White;
            this.u_ADFSpanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.u_ADFSpanel.Controls.Add(this.u_arrowPicture4);
            this.u_ADFSpanel.Controls.Add(this.u_adfsFedServLabel);
            this.u_ADFSpanel.Controls.Add(this.u_webServerLabel2);
            this.u_ADFSpanel.Controls.Add(this.u_arrowPicture3);
            this.u_ADFSpanel.Controls.Add(this.u_webServerPicture4);
            this.u_ADFSpanel.Controls.Add(this.u_ADFSfedServPicture);
            this.u_ADFSpanel.Controls.Add(this.u_adfsAccPartPicture);
            this.u_ADFSpanel.Controls.Add(this.u_adfsAccPartLabel);
            resources.ApplyResources(this.u_ADFSpanel, "u_ADFSpanel");
            this.u_ADFSpanel.Name = "u_ADFSpanel";
            // 
            // u_arrowPicture4
            // 
            resources.ApplyResources(this.u_arrowPicture4, "u_arrowPicture4");
            this.u_arrowPicture4.Name = "u_arrowPicture4";
            this.u_arrowPicture4.TabStop = false;
            // 
            // u_adfsFedServLabel
            // 
            this.u_adfsFedServLabel.AccessibleName = null;
            this.u_adfsFedServLabel.BackColor = System.Drawing.Color.White;
            this.u_adfsFedServLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_adfsFedServLabel, "u_adfsFedServLabel");
            this.u_adfsFedServLabel.MultiLine = true;
            this.u_adfsFedServLabel.Name = "u_adfsFedServLabel";
            this.u_adfsFedServLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_adfsFedServLabel.TruncatedToolTipText = null;
            this.u_adfsFedServLabel.UnTruncatedToolTipText = null;
            // 
            // u_webServerLabel2
            // 
            this.u_webServerLabel2.AccessibleName = null;
            this.u_webServerLabel2.BackColor = System.Drawing.Color.White;
            this.u_webServerLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_webServerLabel2, "u_webServerLabel2");
            this.u_webServerLabel2.Name = "u_webServerLabel2";
            this.u_webServerLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_webServerLabel2.TruncatedToolTipText = null;
            this.u_webServerLabel2.UnTruncatedToolTipText = null;
            // 
            // u_arrowPicture3
            // 
            resources.ApplyResources(this.u_arrowPicture3, "u_arrowPicture3");
            this.u_arrowPicture3.Name = "u_arrowPicture3";
            this.u_arrowPicture3.TabStop = false;
            // 
            // u_webServerPicture4
            // 
            resources.ApplyResources(this.u_webServerPicture4, "u_webServerPicture4");
            this.u_webServerPicture4.Name = "u_webServerPicture4";
            this.u_webServerPicture4.TabStop = false;
            // 
            // u_ADFSfedServPicture
            // 
            resources.ApplyResources(this.u_ADFSfedServPicture, "u_ADFSfedServPicture");
            this.u_ADFSfedServPicture.Name = "u_ADFSfedServPicture";
            this.u_ADFSfedServPicture.TabStop = false;
            // 
            // u_adfsAccPartPicture
            // 
            resources.ApplyResources(this.u_adfsAccPartPicture, "u_adfsAccPartPicture");
            this.u_adfsAccPartPicture.Name = "u_adfsAccPartPicture";
            this.u_adfsAccPartPicture.TabStop = false;
            // 
            // u_adfsAccPartLabel
            // 
            this.u_adfsAccPartLabel.AccessibleName = null;
            this.u_adfsAccPartLabel.BackColor = System.Drawing.Color.White;
            this.u_adfsAccPartLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            resources.ApplyResources(this.u_adfsAccPartLabel, "u_adfsAccPartLabel");
            this.u_adfsAccPartLabel.MultiLine = true;
            this.u_adfsAccPartLabel.Name = "u_adfsAccPartLabel";
            this.u_adfsAccPartLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.u_adfsAccPartLabel.TruncatedToolTipText = null;
            this.u_adfsAccPartLabel.UnTruncatedToolTipText = null;
            // 
            // u_returnURLlabel
            // 
            resources.ApplyResources(this.u_returnURLlabel, "u_returnURLlabel");
            this.u_returnURLlabel.Name = "u_returnURLlabel";
            // 
            // u_fedServiceURLlabel
            // 
            resources.ApplyResources(this.u_fedServiceURLlabel, "u_fedServiceURLlabel");
            this.u_fedServiceURLlabel.Name = "u_fedServiceURLlabel";
            // 
            // u_flowLayoutPanel
            // 
            resources.ApplyResources(this.u_flowLayoutPanel, "u_flowLayoutPanel");
            this.u_flowLayoutPanel.Controls.Add(this.u_webInterfacePanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_ADFSpanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_3rdPartyPanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_accessGatewayPanel);
            this.u_flowLayoutPanel.Controls.Add(this.u_keyPanel);
            this.u_flowLayoutPanel.Name = "u_flowLayoutPanel";
            // 
            // u_keyPanel
            // 
            this.u_keyPanel.Controls.Add(this.pictureBox2);
            this.u_keyPanel.Controls.Add(this.tLabel3);
            resources.ApplyResources(this.u_keyPanel, "u_keyPanel");
            this.u_keyPanel.Name = "u_keyPanel";
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = global::Obrotro.CMI.WIExt.Properties.Resources._000_PointAuth_small_h256;
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // u_locationLabel
            // 
            resources.ApplyResources(this.u_locationLabel, "u_locationLabel");
            this.u_locationLabel.Name = "u_locationLabel";
            // 
            // u_adfsNotSupportedWarning
            // 
            resources.ApplyResources(this.u_adfsNotSupportedWarning, "u_adfsNotSupportedWarning");
            this.u_adfsNotSupportedWarning.InfoIcon = Obrotro.CMI.WIExt.Forms.Controls.IconMessage.IconType.Warning;
            this.u_adfsNotSupportedWarning.Name = "u_adfsNotSupportedWarning";
            // 
            // this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.u_adfsNotSupportedWarning);
            this.Controls.Add(this.u_locationLabel);
            this.Controls.Add(this.u_fedServiceURLlabel);
            this.Controls.Add(this.u_returnURLlabel);
            this.Controls.Add(this.u_fedServiceExampleLabel);
            this.Controls.Add(this.u_fedServiceURLtextBox);
            this.Controls.Add(this.u_returnURLtextBox);
            this.Controls.Add(this.u_assistiveTextLabel);
            this.Controls.Add(this.u_locationCombo);
            this.Controls.Add(this.u_flowLayoutPanel);
            this.Name = "AuthenticationPoint";
            this.u_3rdPartyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_WebServerPicture2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_3rdPartyPicture)).EndInit();
            this.u_accessGatewayPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_webServerPicture3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_accessGatewayPicture)).EndInit();
            this.u_webInterfacePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.u_webServerPicture)).EndInit();
            this.u_ADFSpanel.ResumeLayout(false);
            this.u_ADFSpanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_arrowPicture3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_webServerPicture4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_ADFSfedServPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_adfsAccPartPicture)).EndInit();
            this.u_flowLayoutPanel.ResumeLayout(false);
            this.u_keyPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ComboBox u_locationCombo;
        private Obrotro.WinFormsControls.Forms.TLabel u_assistiveTextLabel;
        private System.Windows.Forms.TextBox u_returnURLtextBox;
        private System.Windows.Forms.Panel u_3rdPartyPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_3rdPartyLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_webServerLabel1;
        private System.Windows.Forms.PictureBox u_WebServerPicture2;
        private System.Windows.Forms.PictureBox u_3rdPartyPicture;
        private System.Windows.Forms.Panel u_accessGatewayPanel;
        private Obrotro.WinFormsControls.Forms.TLabel u_accessGatewayLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_webServerLabel3;
        private System.Windows.Forms.PictureBox u_accessGatewayPicture;
        private System.Windows.Forms.Panel u_webInterfacePanel;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel2;
        private System.Windows.Forms.PictureBox u_webServerPicture;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private Obrotro.WinFormsControls.Forms.TLabel u_fedServiceExampleLabel;
        private System.Windows.Forms.TextBox u_fedServiceURLtextBox;
        private System.Windows.Forms.Panel u_ADFSpanel;
        private System.Windows.Forms.PictureBox u_arrowPicture4;
        private Obrotro.WinFormsControls.Forms.TLabel u_adfsFedServLabel;
        private Obrotro.WinFormsControls.Forms.TLabel u_webServerLabel2;
        private Obrotro.WinFormsControls.Forms.TLabel u_adfsAccPartLabel;
        private System.Windows.Forms.PictureBox u_arrowPicture3;
        private System.Windows.Forms.PictureBox u_webServerPicture4;
        private System.Windows.Forms.PictureBox u_ADFSfedServPicture;
        private System.Windows.Forms.PictureBox u_adfsAccPartPicture;
        private System.Windows.Forms.Label u_returnURLlabel;
        private System.Windows.Forms.Label u_fedServiceURLlabel;
        private System.Windows.Forms.FlowLayoutPanel u_flowLayoutPanel;
        private System.Windows.Forms.Panel u_keyPanel;
        private System.Windows.Forms.Label u_locationLabel;
        private System.Windows.Forms.PictureBox u_arrowPicture2;
        private System.Windows.Forms.PictureBox u_webServerPicture3;
        private System.Windows.Forms.PictureBox u_arrowPicture;
        private Forms.Controls.IconMessage u_adfsNotSupportedWarning;
    }
}
