/*
 * A modal Windows Forms dialog lets the user enter an SMTP server name and stores it in a one-line
 * configuration file. Configure is the entry point: it shows the dialog only when
 * Mail.MailingSupported is true and returns true only if the dialog closes with OK. When OK is
 * clicked, a non-empty name is probed by opening a TCP connection to port 25, sending HELO and
 * checking the reply; if the probe fails, the user is asked whether to keep the name anyway. The
 * name is saved through SetSmtpServerConfigString, which writes the file, or deletes it when the
 * name is blank.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net.Sockets;

using Obrotro.CMI.ReportCentre.Configuration;
using Obrotro.CMI.ReportCentreExtension.Localisation;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.ReportCentreExtension.UI.Dialogs
{
	/// <summary>
	/// Dialog for configuring the SMTP server.
	/// </summary>
	internal class SmtpConfiguration : Form
	{
        #region Constants

        /// <summary>
        /// The only port the OK handler passes to CheckSmtpServer; the dialog has no way to enter
        /// another port.
        /// </summary>
        private const int SMTP_PORT = 25;

        #endregion
        #region Controls & Component Initialization Functions

        #region SmtpConfiguration Constructor

        /// <summary>
        /// The constructor is private, so only Configure creates the dialog. The text box is filled
        /// with Mail.SMTPServer after InitializeComponent, because the controls do not exist before
        /// that call.
        /// </summary>
        private SmtpConfiguration()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            if( !DesignMode)
            {
                u_smtpServerTextBox.Text = Mail.SMTPServer;
            }
		}

		/// <summary>
		/// The components container is disposed only on an explicit Dispose, not from a finalizer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
		#region Windows Form Designer generated code

        private System.Windows.Forms.Label u_smtpServerLabel;
        private System.Windows.Forms.TextBox u_smtpServerTextBox;
        private System.Windows.Forms.Button u_okButton;
        private System.Windows.Forms.Button u_cancelButton;
        private Obrotro.WinFormsControls.Forms.TLabel u_TitleLabel;

        private System.ComponentModel.Container components = null;
        
        /// <summary>
        /// Most control properties come from the resource manager keyed by this type, so layout and
        /// text follow the localised resources. The cancel button carries DialogResult.Cancel and
        /// is the form's CancelButton, so Escape or a click closes the dialog with Cancel without
        /// any handler. The OK button is the AcceptButton, so Enter runs u_okButton_Click.
        /// </summary>
        private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SmtpConfiguration));
			this.u_smtpServerLabel = new System.Windows.Forms.Label();
			this.u_smtpServerTextBox = new System.Windows.Forms.TextBox();
			this.u_okButton = new System.Windows.Forms.Button();
			this.u_cancelButton = new System.Windows.Forms.Button();
			this.u_TitleLabel = new Obrotro.WinFormsControls.Forms.TLabel();
			this.SuspendLayout();
			// 
			// u_smtpServerLabel
			// 
			this.u_smtpServerLabel.AccessibleDescription = resources.GetString("u_smtpServerLabel.AccessibleDescription");
			this.u_smtpServerLabel.AccessibleName = resources.GetString("u_smtpServerLabel.AccessibleName");
			this.u_smtpServerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_smtpServerLabel.Anchor")));
			this.u_smtpServerLabel.AutoSize = ((bool)(resources.GetObject("u_smtpServerLabel.AutoSize")));
			this.u_smtpServerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_smtpServerLabel.Dock")));
			this.u_smtpServerLabel.Enabled = ((bool)(resources.GetObject("u_smtpServerLabel.Enabled")));
			this.u_smtpServerLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_smtpServerLabel.Font")));
			this.u_smtpServerLabel.Image = ((System.Drawing.Image)(resources.GetObject("u_smtpServerLabel.Image")));
			this.u_smtpServerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_smtpServerLabel.ImageAlign")));
			this.u_smtpServerLabel.ImageIndex = ((int)(resources.GetObject("u_smtpServerLabel.ImageIndex")));
			this.u_smtpServerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_smtpServerLabel.ImeMode")));
			this.u_smtpServerLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_smtpServerLabel.Location")));
			this.u_smtpServerLabel.Name = "u_smtpServerLabel";
			this.u_smtpServerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_smtpServerLabel.RightToLeft")));
			this.u_smtpServerLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_smtpServerLabel.Size")));
			this.u_smtpServerLabel.TabIndex = ((int)(resources.GetObject("u_smtpServerLabel.TabIndex")));
			this.u_smtpServerLabel.Text = resources.GetString("u_smtpServerLabel.Text");
			this.u_smtpServerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_smtpServerLabel.TextAlign")));
			this.u_smtpServerLabel.Visible = ((bool)(resources.GetObject("u_smtpServerLabel.Visible")));
			// 
			// u_smtpServerTextBox
			// 
			this.u_smtpServerTextBox.AccessibleDescription = resources.GetString("u_smtpServerTextBox.AccessibleDescription");
			this.u_smtpServerTextBox.AccessibleName = resources.GetString("u_smtpServerTextBox.AccessibleName");
			this.u_smtpServerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_smtpServerTextBox.Anchor")));
			this.u_smtpServerTextBox.AutoSize = ((bool)(resources.GetObject("u_smtpServerTextBox.AutoSize")));
			this.u_smtpServerTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_smtpServerTextBox.BackgroundImage")));
			this.u_smtpServerTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_smtpServerTextBox.Dock")));
			this.u_smtpServerTextBox.Enabled = ((bool)(resources.GetObject("u_smtpServerTextBox.Enabled")));
			this.u_smtpServerTextBox.Font = ((System.Drawing.Font)(resources.GetObject("u_smtpServerTextBox.Font")));
			this.u_smtpServerTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_smtpServerTextBox.ImeMode")));
			this.u_smtpServerTextBox.Location = ((System.Drawing.Point)(resources.GetObject("u_smtpServerTextBox.Location")));
			this.u_smtpServerTextBox.MaxLength = ((int)(resources.GetObject("u_smtpServerTextBox.MaxLength")));
			this.u_smtpServerTextBox.Multiline = ((bool)(resources.GetObject("u_smtpServerTextBox.Multiline")));
			this.u_smtpServerTextBox.Name = "u_smtpServerTextBox";
			this.u_smtpServerTextBox.PasswordChar = ((char)(resources.GetObject("u_smtpServerTextBox.PasswordChar")));
			this.u_smtpServerTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_smtpServerTextBox.RightToLeft")));
			this.u_smtpServerTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("u_smtpServerTextBox.ScrollBars")));
			this.u_smtpServerTextBox.Size = ((System.Drawing.Size)(resources.GetObject("u_smtpServerTextBox.Size")));
			this.u_smtpServerTextBox.TabIndex = ((int)(resources.GetObject("u_smtpServerTextBox.TabIndex")));
			this.u_smtpServerTextBox.Text = resources.GetString("u_smtpServerTextBox.Text");
			this.u_smtpServerTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("u_smtpServerTextBox.TextAlign")));
			this.u_smtpServerTextBox.Visible = ((bool)(resources.GetObject("u_smtpServerTextBox.Visible")));
			this.u_smtpServerTextBox.WordWrap = ((bool)(resources.GetObject("u_smtpServerTextBox.WordWrap")));
			// 
			// u_okButton
			// 
			this.u_okButton.AccessibleDescription = resources.GetString("u_okButton.AccessibleDescription");
			this.u_okButton.AccessibleName = resources.GetString("u_okButton.AccessibleName");
			this.u_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_okButton.Anchor")));
			this.u_okButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_okButton.BackgroundImage")));
			this.u_okButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_okButton.Dock")));
			this.u_okButton.Enabled = ((bool)(resources.GetObject("u_okButton.Enabled")));
			this.u_okButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("u_okButton.FlatStyle")));
			this.u_okButton.Font = ((System.Drawing.Font)(resources.GetObject("u_okButton.Font")));
			this.u_okButton.Image = ((System.Drawing.Image)(resources.GetObject("u_okButton.Image")));
			this.u_okButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.ImageAlign")));
			this.u_okButton.ImageIndex = ((int)(resources.GetObject("u_okButton.ImageIndex")));
			this.u_okButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_okButton.ImeMode")));
			this.u_okButton.Location = ((System.Drawing.Point)(resources.GetObject("u_okButton.Location")));
			this.u_okButton.Name = "u_okButton";
			this.u_okButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_okButton.RightToLeft")));
			this.u_okButton.Size = ((System.Drawing.Size)(resources.GetObject("u_okButton.Size")));
			this.u_okButton.TabIndex = ((int)(resources.GetObject("u_okButton.TabIndex")));
			this.u_okButton.Text = resources.GetString("u_okButton.Text");
			this.u_okButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("u_okButton.TextAlign")));
			this.u_okButton.Visible = ((bool)(resources.GetObject("u_okButton.Visible")));
			this.u_okButton.Click += new System.EventHandler(this.u_okButton_Click);
			// 
			// u_cancelButton
			// 
			this.u_cancelButton.AccessibleDescription = resources.GetString("u_cancelButton.AccessibleDescription");
			this.u_cancelButton.AccessibleName = resources.GetString("u_cancelButton.AccessibleName");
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
			// u_TitleLabel
			// 
			this.u_TitleLabel.AccessibleDescription = resources.GetString("u_TitleLabel.AccessibleDescription");
			this.u_TitleLabel.AccessibleName = resources.GetString("u_TitleLabel.AccessibleName");
			this.u_TitleLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("u_TitleLabel.Anchor")));
			this.u_TitleLabel.AutoScroll = ((bool)(resources.GetObject("u_TitleLabel.AutoScroll")));
			this.u_TitleLabel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("u_TitleLabel.AutoScrollMargin")));
			this.u_TitleLabel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("u_TitleLabel.AutoScrollMinSize")));
			this.u_TitleLabel.BackColor = System.Drawing.SystemColors.Control;
			this.u_TitleLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("u_TitleLabel.BackgroundImage")));
			this.u_TitleLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("u_TitleLabel.Dock")));
			this.u_TitleLabel.Enabled = ((bool)(resources.GetObject("u_TitleLabel.Enabled")));
			this.u_TitleLabel.Font = ((System.Drawing.Font)(resources.GetObject("u_TitleLabel.Font")));
			this.u_TitleLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("u_TitleLabel.ImeMode")));
			this.u_TitleLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
			this.u_TitleLabel.Location = ((System.Drawing.Point)(resources.GetObject("u_TitleLabel.Location")));
			this.u_TitleLabel.MultiLine = true;
			this.u_TitleLabel.Name = "u_TitleLabel";
			this.u_TitleLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("u_TitleLabel.RightToLeft")));
			this.u_TitleLabel.Size = ((System.Drawing.Size)(resources.GetObject("u_TitleLabel.Size")));
			this.u_TitleLabel.TabIndex = ((int)(resources.GetObject("u_TitleLabel.TabIndex")));
			this.u_TitleLabel.TruncatedToolTipText = resources.GetString("u_TitleLabel.TruncatedToolTipText");
			this.u_TitleLabel.UnTruncatedToolTipText = resources.GetString("u_TitleLabel.UnTruncatedToolTipText");
			this.u_TitleLabel.UText = resources.GetString("u_TitleLabel.UText");
			this.u_TitleLabel.Visible = ((bool)(resources.GetObject("u_TitleLabel.Visible")));
			// 
			// SmtpConfiguration
			// 
			this.AcceptButton = this.u_okButton;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.u_cancelButton;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.u_TitleLabel);
			this.Controls.Add(this.u_cancelButton);
			this.Controls.Add(this.u_okButton);
			this.Controls.Add(this.u_smtpServerTextBox);
			this.Controls.Add(this.u_smtpServerLabel);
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
			this.Name = "SmtpConfiguration";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.ResumeLayout(false);

		}

		#endregion
		#endregion

		#region Event Handlers

		private void u_okButton_Click(object sender, System.EventArgs e)
		{
            // The trimmed text is written back so the box shows exactly what will be saved.
            u_smtpServerTextBox.Text = u_smtpServerTextBox.Text.Trim();

            // A blank name skips the probe and takes the else branch, where saving an empty string
            // deletes the configuration file.
            if( u_smtpServerTextBox.Text.Trim().Length > 0 && !CheckSmtpServer( u_smtpServerTextBox.Text, SMTP_PORT))
            {
                CtxButton result = CtxMessageBox.Show( LocalisedString.Load("ReportCentre_Task_", "$SmtpConfiguration_ServerNotFound"),
                                                      LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                                                      CtxButton.Yes | CtxButton.No,
                                                      CtxButton.No,
                                                      MessageBoxIcon.Exclamation);

                // Choosing No leaves the dialog open so the name can be corrected.
                if( result == CtxButton.Yes)
                {
                    SetSmtpServerConfigString(u_smtpServerTextBox.Text);
                    // OK..we really want to use this server. Save settings and dismiss the dialog.
                    DialogResult = System.Windows.Forms.DialogResult.OK;
                    Close();
                }
            }
            else
            {
                SetSmtpServerConfigString(u_smtpServerTextBox.Text);
             
                DialogResult = System.Windows.Forms.DialogResult.OK;
                Close();
            }
		}

        /// <summary>
        /// This method is public and static, so it can be called without the dialog, and it trims
        /// its input itself. If creating the specifications directory fails, the error is shown but
        /// the file write is still attempted. File.CreateText replaces any earlier content, so the
        /// file always holds the single line "SMTP_Server_v1=" followed by the name.
        /// </summary>
        public static void SetSmtpServerConfigString(string smtpServerConfigStringIn)
        {
            string smtpServerConfigString = smtpServerConfigStringIn.Trim();
            if (smtpServerConfigString.Length > 0)
            {
                if (!Directory.Exists(Settings.Instance.StorageRoot.SpecificationsRoot))
                {
                    try
                    {
                        Directory.CreateDirectory(Settings.Instance.StorageRoot.SpecificationsRoot);
                    }
                    catch (Exception ex)
                    {
                        CtxMessageBox.Show(LocalisedString.Load("ReportCentre_Global_", "$DirCreationFailureMessage",
                                            Settings.Instance.StorageRoot.SpecificationsRoot),
                                        LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                                        CtxButton.OK,
                                        CtxButton.OK,
                                        MessageBoxIcon.Error,
                                        ex.Message,
                                        true,
                                        null);
                    }
                }

                StreamWriter sw = null;
                try
                {
                    sw = File.CreateText(Path.Combine(Settings.Instance.StorageRoot.SpecificationsRoot, Mail.ConfigFileName));
                    sw.WriteLine("SMTP_Server_v1=" + smtpServerConfigString);
                }
                catch (Exception ex)
                {
                    CtxMessageBox.Show(ex.Message,
                                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                                    CtxButton.OK,
                                    MessageBoxIcon.Error);
                }
                finally
                {
                    // Closing in finally releases the file handle even when WriteLine throws.
                    if (sw != null)
                        sw.Close();
                }
            }
            else
            {
                // Empty string removes the setting entirely.
                try
                {
                    // Any failure here, such as a missing directory, is ignored.
                    File.Delete(Path.Combine(Settings.Instance.StorageRoot.SpecificationsRoot, Mail.ConfigFileName));
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Send and receive time out after 1000 ms. The first Read takes the server's greeting,
        /// which is not examined. The result is true only if the reply to HELO starts with "250 ",
        /// so a reply beginning "250-" gives false. Any exception, such as an unresolvable host, a
        /// refused connection or a timeout, also returns false.
        /// </summary>
        public static bool CheckSmtpServer( string server, int port)
        {
            bool result = false;
            TcpClient tcpClient = null;
            NetworkStream nwStream = null;

            try
            {
                tcpClient = new TcpClient();

                tcpClient.SendTimeout = tcpClient.ReceiveTimeout = 1000;
                tcpClient.Connect(server, port);
                nwStream = tcpClient.GetStream();

                ASCIIEncoding encoding = new ASCIIEncoding();
                byte[] bytes = new byte[ 256];

                int bytesRead = nwStream.Read( bytes, 0, bytes.Length);

                // The HELO argument is the server name that was entered.
                bytes = encoding.GetBytes( "HELO " + server + "\r\n");
                nwStream.Write( bytes, 0, bytes.Length);

                bytes = new byte[ 256];
                bytesRead = nwStream.Read( bytes, 0, bytes.Length);
                string responseData = encoding.GetString(bytes, 0, bytesRead);

                // QUIT is sent before the reply is checked, whatever the reply was.
                bytes = encoding.GetBytes( "QUIT\r\n");
                nwStream.Write( bytes, 0, bytes.Length);

                if( responseData.StartsWith("250 ")) // Yes..three numbers followed by space.
                    result = true;
            }
			catch(Exception)
			{
			}
			finally
			{
                // The stream is closed before its client.
                if( nwStream != null)
                    nwStream.Close();
                if( tcpClient != null)
                    tcpClient.Close();
			}

            return result;
        }
        
        #endregion
    
        /// <summary>
        /// This returns false both when the user cancels and when mailing is unsupported, after a
        /// warning is shown in the second case.
        /// </summary>
        public static bool Configure()
        {
            if( Mail.MailingSupported)
            {
                System.Windows.Forms.DialogResult result;
                SmtpConfiguration smtpConfigurationDialog;
            
                smtpConfigurationDialog = new SmtpConfiguration();
                result = smtpConfigurationDialog.ShowDialog();

                if( result == System.Windows.Forms.DialogResult.OK)
                    return true;
            }
            else
            {
                CtxMessageBox.Show( LocalisedString.Load("ReportCentre_Global_", "$MailNotEnabled"),
                                    LocalisedString.Load("ReportCentre_Global_", "$MessageDialogCaption"),
                                    CtxButton.OK,
                                    MessageBoxIcon.Warning);
            }

            return false;     
        }
    }
}
