/*
 * A Windows Forms user control that reports a failed database operation and offers links to
 * recover from it. PopulateDialog fills in the connection string, the database's own error text
 * and a localised summary. It then resizes the two text panels to fit that text and adjusts the
 * control's height to match. Each of the three links raises a public event through a protected
 * virtual On method, so the hosting code decides what refresh, credentials and edit-connection
 * actually do. The Readonly property and PopulateDialog both set the configure link's visibility,
 * so whichever runs last wins.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.KnowledgeBaseExtension.Types;
using Obrotro.CMI.KnowledgeBaseExtension.Exceptions;
using Obrotro.CMI.KnowledgeBaseExtension.Localisation;

namespace Obrotro.CMI.KnowledgeBaseExtension.UI.Controls
{
	/// <summary>
	/// For user control setting error.
	/// </summary>
	public class KnowledgeArticleGeneralError : System.Windows.Forms.UserControl
	{
        /// <summary>
        /// contain information of error
        /// </summary>
        private TLabel u_ErrorLabel1;
        private Label u_ConnectionStrLabel;
        private Label u_DatabaseErrLabel;
        /// <summary>
        /// Shows the connection string; it sits inside u_Panel1, whose height PopulateDialog fits
        /// to this text.
        /// </summary>
        private TLabel u_ConnectionStr;
        /// <summary>
        /// Shows the raw database error text; it sits inside u_Panel2, which PopulateDialog sizes
        /// the same way.
        /// </summary>
        private TLabel u_DatabaseErr;
		/// <summary>
		/// Backs Readonly; it starts false, so the links keep their resource visibility until the
		/// property is set.
		/// </summary>
		private bool m_readonly;
        /// <summary>
        /// link to configure/edit connection string
        /// </summary>
        private TLinkLabel u_ConfigureConnectionLink;
        /// <summary>
        /// link to write the username/password for the connection
        /// </summary>
        private TLinkLabel u_SetCredentialsLink;
        /// <summary>
        /// link to refresh knowledge articles
        /// </summary>
        private TLinkLabel u_RefreshLink;
        private Panel u_Panel1;
        private Panel u_Panel2;
        private Panel u_SpacingPannel;

		#region public events
        /// <summary>
        /// event is fired when the "Refresh Articles" link is clicked
        /// </summary>
        public event System.EventHandler RefreshArticles;
        /// <summary>
        /// event is fired when the "Set Credentials" link is clicked
        /// </summary>
        public event System.EventHandler SetCredentials;
        /// <summary>
        /// event is fired when the "Edit Connection" link is clicked
        /// </summary>
        public event System.EventHandler EditConnection;
		#endregion			

		/// <summary>
		/// Stays null unless something assigns it, which is why Dispose checks it before disposing.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Assumes responsibility for initialising all the controls
        /// </summary>
		public KnowledgeArticleGeneralError()
		{
			// This call is required by the Windows.Forms Designer.
            InitializeComponent();
		}

        /// <summary>
        /// To populate the error message in the dialog
        /// </summary>
        /// <param name="exception">exception thrown from the database</param>
        /// <param name="cd">company database method </param>
        /// <param name="permissionToEditConfig">to hide setting link based on permission</param>
        public void PopulateDialog(DBException exception, CompanyDatabase cd, bool permissionToEditConfig)
        {
            // The text comes from the database configuration and credentials, using the Remove
            // password option.
            u_ConnectionStr.UText = cd.DBConfig.GetConnectionString(cd.DBCredentials, DBConfiguration.PasswordOptions.Remove);
            u_DatabaseErr.UText = exception.DBError;

            string errMessage = "";
            // The first half of the message depends only on whether the failure was an
            // authentication error.
            if (exception.EType != DBException.ErrorType.AUTHENTICATION)
            {
                errMessage = LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError1_General");
            }
            else
            {
                errMessage = LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError1_Authentication");
            }

            // The second half is appended according to where the failure happened. For example, an
            // AUTHENTICATION error at CONNECTION gives the authentication text followed by the
            // connection text. Any location not listed falls back to the general text.
            switch (exception.ErrorLoc)
            {
                case DBException.ErrorLocation.CONNECTION:
                    errMessage += LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError2_Connection");
                    break;
                case DBException.ErrorLocation.CREATINGSCHEMA:
                    errMessage += LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError2_CreatingSchema");
                    break;
                case DBException.ErrorLocation.READOPERATION:
                    errMessage += LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError2_ReadOperation");
                    break;
                case DBException.ErrorLocation.VERIFYINGSCHEMAAFTERCREATION:
                    errMessage += LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError2_VerifyingSchema");
                    break;
                case DBException.ErrorLocation.WRITEOPERATION:
                    errMessage += LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError2_WriteOpertion");
                    break;
                default:
                    errMessage += LocalisedString.Load("KnowledgeCenterExtension_Global_","$ListError2_GeneralError");
                    break;
            }
            // The configure link appears only with edit permission and when the control is not
            // read-only. The credentials link is left as Readonly last set it.
            if (permissionToEditConfig && !Readonly)
            {
                u_ConfigureConnectionLink.Visible = true;
            }
            else
            {
                u_ConfigureConnectionLink.Visible = false;
            }
            u_ErrorLabel1.UText = errMessage;

            Graphics g = this.CreateGraphics();
            // The text is measured at the label's current width, so long text wraps and the height
            // grows with the number of lines.
            SizeF size1 = g.MeasureString(u_ConnectionStr.UText, u_ConnectionStr.Font, u_ConnectionStr.Width);
            SizeF size2 = g.MeasureString(u_DatabaseErr.UText, u_DatabaseErr.Font, u_DatabaseErr.Width);            
            g.Dispose();
            // The new height is the rounded-up text height plus the panel's top and bottom padding
            // plus one pixel. With a text height of 29.3, a top padding of 0 and a bottom padding
            // of 8, this gives 30 + 0 + 8 + 1 = 39.
            int panel1Height = (int)Math.Ceiling(size1.Height) + u_Panel1.DockPadding.Top + u_Panel1.DockPadding.Bottom + 1;
            int panel2Height = (int)Math.Ceiling(size2.Height) + u_Panel2.DockPadding.Top + u_Panel2.DockPadding.Bottom + 1;
            // This must run before the panels are resized, because it reads their old heights. A
            // panel going from 60 to 39 shrinks the control by 21; a panel that grows makes the
            // control taller.
            this.Size = new Size(this.Size.Width, this.Size.Height-(u_Panel1.Size.Height-panel1Height)-(u_Panel2.Size.Height-panel2Height));
            u_Panel1.Size = new Size(u_Panel1.Width, panel1Height);
            u_Panel2.Size = new Size(u_Panel2.Width, panel2Height);

            //adjust link base on database type
            if (cd.DBConfig.DBConnectionType == DBConnection.DatabaseType.SQLSERVER)
            {
                // Only SQL Server and Oracle 8i get specific link text; any other type keeps the
                // text loaded from resources.
                u_SetCredentialsLink.UText = LocalisedString.Load("KnowledgeCenterExtension_Global_","$SQLServer_SetCredentials");
            }
            else if (cd.DBConfig.DBConnectionType == DBConnection.DatabaseType.ORACLE8I)
            {
                u_SetCredentialsLink.UText = LocalisedString.Load("KnowledgeCenterExtension_Global_","$Oracle_SetCredentials");
            }
        }

        #region Disposal
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if( components != null  )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Windows Forms Code
        /// <summary>
        /// Most property values come from the resource file; the three LinkClicked handlers are
        /// wired here to the event-raising methods below.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(KnowledgeArticleGeneralError));
            this.u_ErrorLabel1 = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ConnectionStrLabel = new System.Windows.Forms.Label();
            this.u_DatabaseErrLabel = new System.Windows.Forms.Label();
            this.u_ConnectionStr = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_DatabaseErr = new Obrotro.WinFormsControls.Forms.TLabel();
            this.u_ConfigureConnectionLink = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_SetCredentialsLink = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_RefreshLink = new Obrotro.WinFormsControls.Forms.TLinkLabel();
            this.u_Panel1 = new System.Windows.Forms.Panel();
            this.u_Panel2 = new System.Windows.Forms.Panel();
            this.u_SpacingPannel = new System.Windows.Forms.Panel();
            this.u_Panel1.SuspendLayout();
            this.u_Panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // u_ErrorLabel1
            // 
            this.u_ErrorLabel1.AccessibleDescription = ((string)(resources.GetObject("u_ErrorLabel1.AccessibleDescription")));
            this.u_ErrorLabel1.AccessibleName = ((string)(resources.GetObject("u_ErrorLabel1.AccessibleName")));
            this.u_ErrorLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ErrorLabel1.Anchor")));
            this.u_ErrorLabel1.AutoScroll = ((bool)(resources.GetObject("u_ErrorLabel1.AutoScroll")));
            this.u_ErrorLabel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ErrorLabel1.AutoScrollMargin")));
            this.u_ErrorLabel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ErrorLabel1.AutoScrollMinSize")));
            this.u_ErrorLabel1.BackColor = System.Drawing.SystemColors.Window;
            this.u_ErrorLabel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ErrorLabel1.BackgroundImage")));
            this.u_ErrorLabel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ErrorLabel1.Dock")));
            this.u_ErrorLabel1.Enabled = ((bool)(resources.GetObject("u_ErrorLabel1.Enabled")));
            this.u_ErrorLabel1.Font = ((System.Drawing.Font)(resources.GetObject("u_ErrorLabel1.Font")));
            this.u_ErrorLabel1.ForeColor = System.Drawing.Color.Red;
            this.u_ErrorLabel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ErrorLabel1.ImeMode")));
            this.u_ErrorLabel1.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ErrorLabel1.Location = ((System.Drawing.Point)(resources.GetObject("u_ErrorLabel1.Location")));
            this.u_ErrorLabel1.Name = "u_ErrorLabel1";
            this.u_ErrorLabel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ErrorLabel1.RightToLeft")));
            this.u_ErrorLabel1.Size = ((System.Drawing.Size)(resources.GetObject("u_ErrorLabel1.Size")));
            this.u_ErrorLabel1.TabIndex = ((int)(resources.GetObject("u_ErrorLabel1.TabIndex")));
            this.u_ErrorLabel1.TruncatedToolTipText = resources.GetString("u_ErrorLabel1.TruncatedToolTipText");
            this.u_ErrorLabel1.UnTruncatedToolTipText = resources.GetString("u_ErrorLabel1.UnTruncatedToolTipText");
            this.u_ErrorLabel1.UText = resources.GetString("u_ErrorLabel1.UText");
            this.u_ErrorLabel1.Visible = ((bool)(resources.GetObject("u_ErrorLabel1.Visible")));
            // 
            // u_ConnectionStrLabel
            // 
            this.u_ConnectionStrLabel.AccessibleDescription = ((string)(resources.GetObject("u_ConnectionStrLabel.AccessibleDescription")));
            this.u_ConnectionStrLabel.AccessibleName = ((string)(resources.GetObject("u_ConnectionStrLabel.AccessibleName")));
            this.u_ConnectionStrLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectionStrLabel.Anchor")));
            this.u_ConnectionStrLabel.AutoSize = ((bool)(resources.GetObject("u_ConnectionStrLabel.AutoSize")));
            this.u_ConnectionStrLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectionStrLabel.Dock")));
            this.u_ConnectionStrLabel.Enabled = ((bool)(resources.GetObject("u_ConnectionStrLabel.Enabled")));
            this.u_ConnectionStrLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionStrLabel.Font")));
            this.u_ConnectionStrLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_ConnectionStrLabel.Image")));
            this.u_ConnectionStrLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ConnectionStrLabel.ImageAlign")));
            this.u_ConnectionStrLabel.ImageIndex = ((int)(resources.GetObject("u_ConnectionStrLabel.ImageIndex")));
            this.u_ConnectionStrLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectionStrLabel.ImeMode")));
            this.u_ConnectionStrLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionStrLabel.Location")));
            this.u_ConnectionStrLabel.Name = "u_ConnectionStrLabel";
            this.u_ConnectionStrLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectionStrLabel.RightToLeft")));
            this.u_ConnectionStrLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStrLabel.Size")));
            this.u_ConnectionStrLabel.TabIndex = ((int)(resources.GetObject("u_ConnectionStrLabel.TabIndex")));
            this.u_ConnectionStrLabel.Text = resources.GetString("u_ConnectionStrLabel.Text");
            this.u_ConnectionStrLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ConnectionStrLabel.TextAlign")));
            this.u_ConnectionStrLabel.Visible = ((bool)(resources.GetObject("u_ConnectionStrLabel.Visible")));
            // 
            // u_DatabaseErrLabel
            // 
            this.u_DatabaseErrLabel.AccessibleDescription = ((string)(resources.GetObject("u_DatabaseErrLabel.AccessibleDescription")));
            this.u_DatabaseErrLabel.AccessibleName = ((string)(resources.GetObject("u_DatabaseErrLabel.AccessibleName")));
            this.u_DatabaseErrLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_DatabaseErrLabel.Anchor")));
            this.u_DatabaseErrLabel.AutoSize = ((bool)(resources.GetObject("u_DatabaseErrLabel.AutoSize")));
            this.u_DatabaseErrLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_DatabaseErrLabel.Dock")));
            this.u_DatabaseErrLabel.Enabled = ((bool)(resources.GetObject("u_DatabaseErrLabel.Enabled")));
            this.u_DatabaseErrLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_DatabaseErrLabel.Font")));
            this.u_DatabaseErrLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_DatabaseErrLabel.Image")));
            this.u_DatabaseErrLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_DatabaseErrLabel.ImageAlign")));
            this.u_DatabaseErrLabel.ImageIndex = ((int)(resources.GetObject("u_DatabaseErrLabel.ImageIndex")));
            this.u_DatabaseErrLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_DatabaseErrLabel.ImeMode")));
            this.u_DatabaseErrLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_DatabaseErrLabel.Location")));
            this.u_DatabaseErrLabel.Name = "u_DatabaseErrLabel";
            this.u_DatabaseErrLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_DatabaseErrLabel.RightToLeft")));
            this.u_DatabaseErrLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_DatabaseErrLabel.Size")));
            this.u_DatabaseErrLabel.TabIndex = ((int)(resources.GetObject("u_DatabaseErrLabel.TabIndex")));
            this.u_DatabaseErrLabel.Text = resources.GetString("u_DatabaseErrLabel.Text");
            this.u_DatabaseErrLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_DatabaseErrLabel.TextAlign")));
            this.u_DatabaseErrLabel.Visible = ((bool)(resources.GetObject("u_DatabaseErrLabel.Visible")));
            // 
            // u_ConnectionStr
            // 
            this.u_ConnectionStr.AccessibleDescription = ((string)(resources.GetObject("u_ConnectionStr.AccessibleDescription")));
            this.u_ConnectionStr.AccessibleName = ((string)(resources.GetObject("u_ConnectionStr.AccessibleName")));
            this.u_ConnectionStr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConnectionStr.Anchor")));
            this.u_ConnectionStr.AutoScroll = ((bool)(resources.GetObject("u_ConnectionStr.AutoScroll")));
            this.u_ConnectionStr.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStr.AutoScrollMargin")));
            this.u_ConnectionStr.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStr.AutoScrollMinSize")));
            this.u_ConnectionStr.BackColor = System.Drawing.SystemColors.Window;
            this.u_ConnectionStr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_ConnectionStr.BackgroundImage")));
            this.u_ConnectionStr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConnectionStr.Dock")));
            this.u_ConnectionStr.Enabled = ((bool)(resources.GetObject("u_ConnectionStr.Enabled")));
            this.u_ConnectionStr.Font = ((System.Drawing.Font)(resources.GetObject("u_ConnectionStr.Font")));
            this.u_ConnectionStr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConnectionStr.ImeMode")));
            this.u_ConnectionStr.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_ConnectionStr.Location = ((System.Drawing.Point)(resources.GetObject("u_ConnectionStr.Location")));
            this.u_ConnectionStr.MultiLine = true;
            this.u_ConnectionStr.Name = "u_ConnectionStr";
            this.u_ConnectionStr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConnectionStr.RightToLeft")));
            this.u_ConnectionStr.Size = ((System.Drawing.Size)(resources.GetObject("u_ConnectionStr.Size")));
            this.u_ConnectionStr.TabIndex = ((int)(resources.GetObject("u_ConnectionStr.TabIndex")));
            this.u_ConnectionStr.TruncatedToolTipText = resources.GetString("u_ConnectionStr.TruncatedToolTipText");
            this.u_ConnectionStr.UnTruncatedToolTipText = resources.GetString("u_ConnectionStr.UnTruncatedToolTipText");
            this.u_ConnectionStr.UText = resources.GetString("u_ConnectionStr.UText");
            this.u_ConnectionStr.Visible = ((bool)(resources.GetObject("u_ConnectionStr.Visible")));
            // 
            // u_DatabaseErr
            // 
            this.u_DatabaseErr.AccessibleDescription = ((string)(resources.GetObject("u_DatabaseErr.AccessibleDescription")));
            this.u_DatabaseErr.AccessibleName = ((string)(resources.GetObject("u_DatabaseErr.AccessibleName")));
            this.u_DatabaseErr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_DatabaseErr.Anchor")));
            this.u_DatabaseErr.AutoScroll = ((bool)(resources.GetObject("u_DatabaseErr.AutoScroll")));
            this.u_DatabaseErr.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_DatabaseErr.AutoScrollMargin")));
            this.u_DatabaseErr.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_DatabaseErr.AutoScrollMinSize")));
            this.u_DatabaseErr.BackColor = System.Drawing.SystemColors.Window;
            this.u_DatabaseErr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_DatabaseErr.BackgroundImage")));
            this.u_DatabaseErr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_DatabaseErr.Dock")));
            this.u_DatabaseErr.Enabled = ((bool)(resources.GetObject("u_DatabaseErr.Enabled")));
            this.u_DatabaseErr.Font = ((System.Drawing.Font)(resources.GetObject("u_DatabaseErr.Font")));
            this.u_DatabaseErr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_DatabaseErr.ImeMode")));
            this.u_DatabaseErr.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_DatabaseErr.Location = ((System.Drawing.Point)(resources.GetObject("u_DatabaseErr.Location")));
            this.u_DatabaseErr.MultiLine = true;
            this.u_DatabaseErr.Name = "u_DatabaseErr";
            this.u_DatabaseErr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_DatabaseErr.RightToLeft")));
            this.u_DatabaseErr.Size = ((System.Drawing.Size)(resources.GetObject("u_DatabaseErr.Size")));
            this.u_DatabaseErr.TabIndex = ((int)(resources.GetObject("u_DatabaseErr.TabIndex")));
            this.u_DatabaseErr.TruncatedToolTipText = resources.GetString("u_DatabaseErr.TruncatedToolTipText");
            this.u_DatabaseErr.UnTruncatedToolTipText = resources.GetString("u_DatabaseErr.UnTruncatedToolTipText");
            this.u_DatabaseErr.UText = resources.GetString("u_DatabaseErr.UText");
            this.u_DatabaseErr.Visible = ((bool)(resources.GetObject("u_DatabaseErr.Visible")));
            // 
            // u_ConfigureConnectionLink
            // 
            this.u_ConfigureConnectionLink.AccessibleDescription = ((string)(resources.GetObject("u_ConfigureConnectionLink.AccessibleDescription")));
            this.u_ConfigureConnectionLink.AccessibleName = ((string)(resources.GetObject("u_ConfigureConnectionLink.AccessibleName")));
            this.u_ConfigureConnectionLink.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_ConfigureConnectionLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_ConfigureConnectionLink.Anchor")));
            this.u_ConfigureConnectionLink.AutoSize = ((bool)(resources.GetObject("u_ConfigureConnectionLink.AutoSize")));
            this.u_ConfigureConnectionLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_ConfigureConnectionLink.Dock")));
            this.u_ConfigureConnectionLink.Enabled = ((bool)(resources.GetObject("u_ConfigureConnectionLink.Enabled")));
            this.u_ConfigureConnectionLink.Font = ((System.Drawing.Font)(resources.GetObject("u_ConfigureConnectionLink.Font")));
            this.u_ConfigureConnectionLink.Image = ((System.Drawing.Image)(resources.GetObject("u_ConfigureConnectionLink.Image")));
            this.u_ConfigureConnectionLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ConfigureConnectionLink.ImageAlign")));
            this.u_ConfigureConnectionLink.ImageIndex = ((int)(resources.GetObject("u_ConfigureConnectionLink.ImageIndex")));
            this.u_ConfigureConnectionLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_ConfigureConnectionLink.ImeMode")));
            this.u_ConfigureConnectionLink.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_ConfigureConnectionLink.LinkArea")));
            this.u_ConfigureConnectionLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_ConfigureConnectionLink.Location = ((System.Drawing.Point)(resources.GetObject("u_ConfigureConnectionLink.Location")));
            this.u_ConfigureConnectionLink.MultiLine = false;
            this.u_ConfigureConnectionLink.Name = "u_ConfigureConnectionLink";
            this.u_ConfigureConnectionLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_ConfigureConnectionLink.RightToLeft")));
            this.u_ConfigureConnectionLink.ShowTruncatedTextToolTip = true;
            this.u_ConfigureConnectionLink.Size = ((System.Drawing.Size)(resources.GetObject("u_ConfigureConnectionLink.Size")));
            this.u_ConfigureConnectionLink.TabIndex = ((int)(resources.GetObject("u_ConfigureConnectionLink.TabIndex")));
            this.u_ConfigureConnectionLink.TabStop = true;
            this.u_ConfigureConnectionLink.Text = resources.GetString("u_ConfigureConnectionLink.Text");
            this.u_ConfigureConnectionLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_ConfigureConnectionLink.TextAlign")));
            this.u_ConfigureConnectionLink.ToolTip = null;
            this.u_ConfigureConnectionLink.TruncatedToolTipText = resources.GetString("u_ConfigureConnectionLink.TruncatedToolTipText");
            this.u_ConfigureConnectionLink.UnTruncatedToolTipText = resources.GetString("u_ConfigureConnectionLink.UnTruncatedToolTipText");
            this.u_ConfigureConnectionLink.UText = resources.GetString("u_ConfigureConnectionLink.UText");
            this.u_ConfigureConnectionLink.Visible = ((bool)(resources.GetObject("u_ConfigureConnectionLink.Visible")));
            this.u_ConfigureConnectionLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnConfigureConnectionLinkClickedHandler);
            // 
            // u_SetCredentialsLink
            // 
            this.u_SetCredentialsLink.AccessibleDescription = ((string)(resources.GetObject("u_SetCredentialsLink.AccessibleDescription")));
            this.u_SetCredentialsLink.AccessibleName = ((string)(resources.GetObject("u_SetCredentialsLink.AccessibleName")));
            this.u_SetCredentialsLink.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_SetCredentialsLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SetCredentialsLink.Anchor")));
            this.u_SetCredentialsLink.AutoSize = ((bool)(resources.GetObject("u_SetCredentialsLink.AutoSize")));
            this.u_SetCredentialsLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SetCredentialsLink.Dock")));
            this.u_SetCredentialsLink.Enabled = ((bool)(resources.GetObject("u_SetCredentialsLink.Enabled")));
            this.u_SetCredentialsLink.Font = ((System.Drawing.Font)(resources.GetObject("u_SetCredentialsLink.Font")));
            this.u_SetCredentialsLink.Image = ((System.Drawing.Image)(resources.GetObject("u_SetCredentialsLink.Image")));
            this.u_SetCredentialsLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_SetCredentialsLink.ImageAlign")));
            this.u_SetCredentialsLink.ImageIndex = ((int)(resources.GetObject("u_SetCredentialsLink.ImageIndex")));
            this.u_SetCredentialsLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SetCredentialsLink.ImeMode")));
            this.u_SetCredentialsLink.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_SetCredentialsLink.LinkArea")));
            this.u_SetCredentialsLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_SetCredentialsLink.Location = ((System.Drawing.Point)(resources.GetObject("u_SetCredentialsLink.Location")));
            this.u_SetCredentialsLink.MultiLine = false;
            this.u_SetCredentialsLink.Name = "u_SetCredentialsLink";
            this.u_SetCredentialsLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SetCredentialsLink.RightToLeft")));
            this.u_SetCredentialsLink.ShowTruncatedTextToolTip = true;
            this.u_SetCredentialsLink.Size = ((System.Drawing.Size)(resources.GetObject("u_SetCredentialsLink.Size")));
            this.u_SetCredentialsLink.TabIndex = ((int)(resources.GetObject("u_SetCredentialsLink.TabIndex")));
            this.u_SetCredentialsLink.Text = resources.GetString("u_SetCredentialsLink.Text");
            this.u_SetCredentialsLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_SetCredentialsLink.TextAlign")));
            this.u_SetCredentialsLink.ToolTip = null;
            this.u_SetCredentialsLink.TruncatedToolTipText = resources.GetString("u_SetCredentialsLink.TruncatedToolTipText");
            this.u_SetCredentialsLink.UnTruncatedToolTipText = resources.GetString("u_SetCredentialsLink.UnTruncatedToolTipText");
            this.u_SetCredentialsLink.UText = resources.GetString("u_SetCredentialsLink.UText");
            this.u_SetCredentialsLink.Visible = ((bool)(resources.GetObject("u_SetCredentialsLink.Visible")));
            this.u_SetCredentialsLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnSetCredentialsLinkClickedHandler);
            // 
            // u_RefreshLink
            // 
            this.u_RefreshLink.AccessibleDescription = ((string)(resources.GetObject("u_RefreshLink.AccessibleDescription")));
            this.u_RefreshLink.AccessibleName = ((string)(resources.GetObject("u_RefreshLink.AccessibleName")));
            this.u_RefreshLink.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.u_RefreshLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_RefreshLink.Anchor")));
            this.u_RefreshLink.AutoSize = ((bool)(resources.GetObject("u_RefreshLink.AutoSize")));
            this.u_RefreshLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_RefreshLink.Dock")));
            this.u_RefreshLink.Enabled = ((bool)(resources.GetObject("u_RefreshLink.Enabled")));
            this.u_RefreshLink.Font = ((System.Drawing.Font)(resources.GetObject("u_RefreshLink.Font")));
            this.u_RefreshLink.Image = ((System.Drawing.Image)(resources.GetObject("u_RefreshLink.Image")));
            this.u_RefreshLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_RefreshLink.ImageAlign")));
            this.u_RefreshLink.ImageIndex = ((int)(resources.GetObject("u_RefreshLink.ImageIndex")));
            this.u_RefreshLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_RefreshLink.ImeMode")));
            this.u_RefreshLink.LinkArea = ((System.Windows.Forms.LinkArea)(resources.GetObject("u_RefreshLink.LinkArea")));
            this.u_RefreshLink.LinkColor = System.Drawing.SystemColors.HotTrack;
            this.u_RefreshLink.Location = ((System.Drawing.Point)(resources.GetObject("u_RefreshLink.Location")));
            this.u_RefreshLink.MultiLine = false;
            this.u_RefreshLink.Name = "u_RefreshLink";
            this.u_RefreshLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_RefreshLink.RightToLeft")));
            this.u_RefreshLink.ShowTruncatedTextToolTip = true;
            this.u_RefreshLink.Size = ((System.Drawing.Size)(resources.GetObject("u_RefreshLink.Size")));
            this.u_RefreshLink.TabIndex = ((int)(resources.GetObject("u_RefreshLink.TabIndex")));
            this.u_RefreshLink.TabStop = true;
            this.u_RefreshLink.Text = resources.GetString("u_RefreshLink.Text");
            this.u_RefreshLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_RefreshLink.TextAlign")));
            this.u_RefreshLink.ToolTip = null;
            this.u_RefreshLink.TruncatedToolTipText = resources.GetString("u_RefreshLink.TruncatedToolTipText");
            this.u_RefreshLink.UnTruncatedToolTipText = resources.GetString("u_RefreshLink.UnTruncatedToolTipText");
            this.u_RefreshLink.UText = resources.GetString("u_RefreshLink.UText");
            this.u_RefreshLink.Visible = ((bool)(resources.GetObject("u_RefreshLink.Visible")));
            this.u_RefreshLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OnRefreshUpLinkClickedHandler);
            // 
            // u_Panel1
            // 
            this.u_Panel1.AccessibleDescription = ((string)(resources.GetObject("u_Panel1.AccessibleDescription")));
            this.u_Panel1.AccessibleName = ((string)(resources.GetObject("u_Panel1.AccessibleName")));
            this.u_Panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Panel1.Anchor")));
            this.u_Panel1.AutoScroll = ((bool)(resources.GetObject("u_Panel1.AutoScroll")));
            this.u_Panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Panel1.AutoScrollMargin")));
            this.u_Panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Panel1.AutoScrollMinSize")));
            this.u_Panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Panel1.BackgroundImage")));
            this.u_Panel1.Controls.Add(this.u_ConnectionStr);
            this.u_Panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Panel1.Dock")));
            this.u_Panel1.DockPadding.Bottom = 8;
            this.u_Panel1.DockPadding.Left = 16;
            this.u_Panel1.DockPadding.Right = 8;
            this.u_Panel1.Enabled = ((bool)(resources.GetObject("u_Panel1.Enabled")));
            this.u_Panel1.Font = ((System.Drawing.Font)(resources.GetObject("u_Panel1.Font")));
            this.u_Panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Panel1.ImeMode")));
            this.u_Panel1.Location = ((System.Drawing.Point)(resources.GetObject("u_Panel1.Location")));
            this.u_Panel1.Name = "u_Panel1";
            this.u_Panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Panel1.RightToLeft")));
            this.u_Panel1.Size = ((System.Drawing.Size)(resources.GetObject("u_Panel1.Size")));
            this.u_Panel1.TabIndex = ((int)(resources.GetObject("u_Panel1.TabIndex")));
            this.u_Panel1.Text = resources.GetString("u_Panel1.Text");
            this.u_Panel1.Visible = ((bool)(resources.GetObject("u_Panel1.Visible")));
            // 
            // u_Panel2
            // 
            this.u_Panel2.AccessibleDescription = ((string)(resources.GetObject("u_Panel2.AccessibleDescription")));
            this.u_Panel2.AccessibleName = ((string)(resources.GetObject("u_Panel2.AccessibleName")));
            this.u_Panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_Panel2.Anchor")));
            this.u_Panel2.AutoScroll = ((bool)(resources.GetObject("u_Panel2.AutoScroll")));
            this.u_Panel2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_Panel2.AutoScrollMargin")));
            this.u_Panel2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_Panel2.AutoScrollMinSize")));
            this.u_Panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_Panel2.BackgroundImage")));
            this.u_Panel2.Controls.Add(this.u_DatabaseErr);
            this.u_Panel2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_Panel2.Dock")));
            this.u_Panel2.DockPadding.Bottom = 8;
            this.u_Panel2.DockPadding.Left = 16;
            this.u_Panel2.DockPadding.Right = 8;
            this.u_Panel2.Enabled = ((bool)(resources.GetObject("u_Panel2.Enabled")));
            this.u_Panel2.Font = ((System.Drawing.Font)(resources.GetObject("u_Panel2.Font")));
            this.u_Panel2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_Panel2.ImeMode")));
            this.u_Panel2.Location = ((System.Drawing.Point)(resources.GetObject("u_Panel2.Location")));
            this.u_Panel2.Name = "u_Panel2";
            this.u_Panel2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_Panel2.RightToLeft")));
            this.u_Panel2.Size = ((System.Drawing.Size)(resources.GetObject("u_Panel2.Size")));
            this.u_Panel2.TabIndex = ((int)(resources.GetObject("u_Panel2.TabIndex")));
            this.u_Panel2.Text = resources.GetString("u_Panel2.Text");
            this.u_Panel2.Visible = ((bool)(resources.GetObject("u_Panel2.Visible")));
            // 
            // u_SpacingPannel
            // 
            this.u_SpacingPannel.AccessibleDescription = ((string)(resources.GetObject("u_SpacingPannel.AccessibleDescription")));
            this.u_SpacingPannel.AccessibleName = ((string)(resources.GetObject("u_SpacingPannel.AccessibleName")));
            this.u_SpacingPannel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_SpacingPannel.Anchor")));
            this.u_SpacingPannel.AutoScroll = ((bool)(resources.GetObject("u_SpacingPannel.AutoScroll")));
            this.u_SpacingPannel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_SpacingPannel.AutoScrollMargin")));
            this.u_SpacingPannel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_SpacingPannel.AutoScrollMinSize")));
            this.u_SpacingPannel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_SpacingPannel.BackgroundImage")));
            this.u_SpacingPannel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_SpacingPannel.Dock")));
            this.u_SpacingPannel.Enabled = ((bool)(resources.GetObject("u_SpacingPannel.Enabled")));
            this.u_SpacingPannel.Font = ((System.Drawing.Font)(resources.GetObject("u_SpacingPannel.Font")));
            this.u_SpacingPannel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_SpacingPannel.ImeMode")));
            this.u_SpacingPannel.Location = ((System.Drawing.Point)(resources.GetObject("u_SpacingPannel.Location")));
            this.u_SpacingPannel.Name = "u_SpacingPannel";
            this.u_SpacingPannel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_SpacingPannel.RightToLeft")));
            this.u_SpacingPannel.Size = ((System.Drawing.Size)(resources.GetObject("u_SpacingPannel.Size")));
            this.u_SpacingPannel.TabIndex = ((int)(resources.GetObject("u_SpacingPannel.TabIndex")));
            this.u_SpacingPannel.Text = resources.GetString("u_SpacingPannel.Text");
            this.u_SpacingPannel.Visible = ((bool)(resources.GetObject("u_SpacingPannel.Visible")));
            // 
            // KnowledgeArticleGeneralError
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.u_RefreshLink);
            this.Controls.Add(this.u_ConfigureConnectionLink);
            this.Controls.Add(this.u_SetCredentialsLink);
            this.Controls.Add(this.u_SpacingPannel);
            this.Controls.Add(this.u_Panel2);
            this.Controls.Add(this.u_DatabaseErrLabel);
            this.Controls.Add(this.u_Panel1);
            this.Controls.Add(this.u_ConnectionStrLabel);
            this.Controls.Add(this.u_ErrorLabel1);
            this.DockPadding.All = 8;
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "KnowledgeArticleGeneralError";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.u_Panel1.ResumeLayout(false);
            this.u_Panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
        #region Public Variables
        /// <summary>
        /// Readonly property
        /// </summary>
        public bool Readonly
        {
            set
            {
                m_readonly = value;
                // Setting Readonly after PopulateDialog overrides the permission check made there
                // for the configure link.
                u_ConfigureConnectionLink.Visible = !m_readonly;
                u_SetCredentialsLink.Visible = !m_readonly;
            }

            get
            {
                return m_readonly;
            }
        }
        /// <summary>
        /// Selectable property
        /// </summary>
        public bool Selectable
        {
            get
            {
                // Reads and writes the Selectable control style, which decides whether the control
                // can take focus.
                return GetStyle(ControlStyles.Selectable);
            }
            set
            {
                SetStyle(ControlStyles.Selectable,value);
            }
        }
        #endregion

        #region Refresh Link Event
        /// <summary>
        /// To raise RefreshArticles event
        /// </summary>
        protected virtual void OnRefresh(System.EventArgs e)
        {
            // With no subscribers, clicking the link does nothing.
            if (RefreshArticles != null)	
                RefreshArticles(this, e);
        }
        private void OnRefreshUpLinkClickedHandler(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // The link-click details are dropped; subscribers receive only the sender and empty
            // arguments.
            OnRefresh(EventArgs.Empty);
        }
        #endregion

        #region Set Credentials Link Event
        /// <summary>
        /// To raise SetCredentials event
        /// </summary>
        protected virtual void OnSetCredentials(System.EventArgs e)
        {
            // Raises SetCredentials only when a handler is attached.
            if (SetCredentials != null)	
                SetCredentials(this, e);
        }
        private void OnSetCredentialsLinkClickedHandler(Object send, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            OnSetCredentials(System.EventArgs.Empty);
        }
        #endregion
    
        #region Edit Connection Link Event
        /// <summary>
        /// To raise EditConnection event
        /// </summary>
        protected virtual void OnEditConnection(System.EventArgs e)
        {
            // Raises EditConnection only when a handler is attached; the link that calls this is
            // hidden when it is read-only or editing is not permitted.
            if (EditConnection != null)	
                EditConnection(this, e);
        }

        private void OnConfigureConnectionLinkClickedHandler(Object send, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            OnEditConnection(System.EventArgs.Empty);
        }
        #endregion
	}

}
