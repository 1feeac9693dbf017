/*
 * A modal dialog that collects an ICA file path and optional HTTP server settings for an
 * application in a farm. The constructor first decides whether the farm's COM server is this
 * machine and picks a local or remote file handler. That handler then supplies the default path,
 * browsing and path confirmation. Each input change re-runs CheckOk to enable or disable OK. OK
 * validates the path and remembers its directory in a static field, which seeds the default name
 * the next time the dialog opens.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CpsSdk;
using System.Globalization;
using Obrotro.WinFormsControls.Forms;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.Cmo.App.Dialog
{
    public class CreateIcaFileDialog : Form
    {
        /// <summary>
        /// Shared by CheckOk and the OK handler, and reset to false by any edit of the file text.
        /// </summary>
        Cmo.Farm.FarmCmo m_farm;
        bool m_isRemote;
        bool m_pathValidated;
        IIcaFileHandler m_fileHandler;
        /// <summary>
        /// Static, so it carries the last accepted directory, with a trailing backslash, across
        /// every instance of the dialog in the process.
        /// </summary>
        static string s_lastDirectory;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button u_ok;
        private System.Windows.Forms.Button u_cancel;
        private System.Windows.Forms.CheckBox u_useHttp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox u_server;
        private System.Windows.Forms.Label label2;
        private Obrotro.WinFormsControls.Forms.IntegerUpDown u_port;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox u_file;
        private System.Windows.Forms.Button u_browse;
        private System.Windows.Forms.PictureBox u_remoteIcon;
        private Obrotro.WinFormsControls.Forms.TLabel u_remoteLabel;
        private Obrotro.WinFormsControls.Forms.TLabel tLabel2;

        /// <summary>
        /// CheckRemoteDiscovery must run before SetDefaultFilename, because it creates the
        /// m_fileHandler that SetDefaultFilename reads.
        /// </summary>
        public CreateIcaFileDialog(Cmo.Farm.FarmCmo farm, string appName)
            : this()
        {
            m_farm = farm;
            CheckRemoteDiscovery();
            SetDefaultFilename(appName);
            if (!m_fileHandler.HasBrowsePermission)
            {
                // When browsing is not permitted, the browse button is hidden and the file box
                // widens into its space.
                u_file.Width += u_browse.Width;
                u_browse.Visible = false;
            }
        }

        private CreateIcaFileDialog()
        {
            InitializeComponent();

            u_server.MaxLength = 255;
            u_file.MaxLength = 259;
        }

        public string IcaFileName
        {
            get { return u_file.Text.Trim(); }
        }
        public string XmlServerName
        {
            get
            {
                if (!u_useHttp.Checked) return "";
                return u_server.Text;
            }
        }
        public int XmlServerPort
        {
            get
            {
                if (!u_useHttp.Checked) return 0;
                return (int)u_port.Value;
            }
        }

        private void CheckRemoteDiscovery()
        {
            u_remoteLabel.UText = String.Format(CultureInfo.CurrentUICulture, u_remoteLabel.UText, m_farm.RawComServerName);

            Obrotro.CpsSdk.Server com = m_farm.ComServer;
            
            // Remote unless a COM server exists and its name matches the local server name,
            // ignoring case; a null ComServer counts as remote.
            m_isRemote = ! (com!=null 
                && com.Name.Equals(Utils.LocalServerInfo.Instance.ServerName, StringComparison.CurrentCultureIgnoreCase) );
            u_remoteIcon.Visible = m_isRemote;
            u_remoteLabel.Visible = m_isRemote;

            m_fileHandler = m_isRemote
                ? m_fileHandler = new RemoteFileHandler(m_farm)
                : new LocalFileHandler();
        }
        private void SetDefaultFilename(string appName)
        {
            // For example, "C:\Ica\" plus "Word" gives "C:\Ica\Word.ica". An empty s_lastDirectory
            // is not null, so the handler's default path is not used and the name has no
            // directory.
            u_file.Text = (s_lastDirectory ?? m_fileHandler.DefaultPath) + appName + ".ica";
        }

        private void CheckOk()
        {
            bool fileOk = !String.IsNullOrEmpty(IcaFileName);
            // Server and port count only while HTTP is checked, and a port of 0 fails the check.
            bool httpOk = !u_useHttp.Checked || ( !String.IsNullOrEmpty(XmlServerName) && XmlServerPort != 0);

            u_ok.Enabled = fileOk && httpOk;
        }

        #region handlers

        private void u_useHttp_CheckedChanged(object sender, EventArgs e)
        {
            // Server and port inputs and their labels are enabled only while HTTP is checked.
            label1.Enabled = label2.Enabled = u_server.Enabled = u_port.Enabled = u_useHttp.Checked;
            CheckOk();
        }

        private void u_server_TextChanged(object sender, EventArgs e)
        {
            CheckOk();
        }

        private void u_port_ValueChanged(object sender, EventArgs e)
        {
            CheckOk();
        }

        private void u_file_TextChanged(object sender, EventArgs e)
        {
            m_pathValidated = false;  // to force re-validation of the path before "ok" is allowed.
            CheckOk();
        }

        private void u_browse_Click(object sender, EventArgs e)
        {
            string path = m_fileHandler.Browse(this, IcaFileName);
            if (path == null)
            {
                return;
            }

            // Setting the text fires the TextChanged handler, which clears the flag, so the flag
            // must be set after this line.
            u_file.Text = path;

            // no need to validate this path
            m_pathValidated = true;
        }

        private void u_ok_Click(object sender, EventArgs e)
        {
            if (!m_pathValidated)
            {
                // ConfirmOverwrite runs only if ConfirmDirectory succeeds; if either fails, the
                // dialog stays open.
                m_pathValidated = m_fileHandler.ConfirmDirectory(this, IcaFileName)
                    && m_fileHandler.ConfirmOverwrite(this, IcaFileName);
            }
            if (m_pathValidated)
            {
                s_lastDirectory = Path.GetDirectoryName(IcaFileName);
                // The backslash is added so that SetDefaultFilename can append the app name
                // directly.
                if (!String.IsNullOrEmpty(s_lastDirectory) && !s_lastDirectory.EndsWith(@"\"))
                {
                    s_lastDirectory = s_lastDirectory + @"\";
                }
                // Setting DialogResult closes the modal dialog with OK.
                base.DialogResult = DialogResult.OK;
            }
        }
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateIcaFileDialog));
            this.u_ok = new System.Windows.Forms.Button();
            this.u_cancel = new System.Windows.Forms.Button();
            this.u_useHttp = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.u_server = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.u_port = new Obrotro.WinFormsControls.Forms.IntegerUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.u_file = new System.Windows.Forms.TextBox();
            this.u_browse = new System.Windows.Forms.Button();
            this.u_remoteIcon = new System.Windows.Forms.PictureBox();
            this.u_remoteLabel = new Obrotro.WinFormsControls.Forms.TLabel();
            this.tLabel2 = new Obrotro.WinFormsControls.Forms.TLabel();
            ((System.ComponentModel.ISupportInitialize)(this.u_port)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_remoteIcon)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.u_ok, "u_ok");
            this.u_ok.Name = "u_ok";
            this.u_ok.UseVisualStyleBackColor = true;
            this.u_ok.Click += new System.EventHandler(this.u_ok_Click);
            resources.ApplyResources(this.u_cancel, "u_cancel");
            this.u_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.u_cancel.Name = "u_cancel";
            this.u_cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.u_useHttp, "u_useHttp");
            this.u_useHttp.Checked = true;
            this.u_useHttp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.u_useHttp.Name = "u_useHttp";
            this.u_useHttp.UseVisualStyleBackColor = true;
            this.u_useHttp.CheckedChanged += new System.EventHandler(this.u_useHttp_CheckedChanged);
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            resources.ApplyResources(this.u_server, "u_server");
            this.u_server.Name = "u_server";
            this.u_server.TextChanged += new System.EventHandler(this.u_server_TextChanged);
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.u_port, "u_port");
            this.u_port.Maximum = new decimal(new int[] { 32000, 0, 0, 0 });
            this.u_port.Name = "u_port";
            this.u_port.Value = new decimal(new int[] { 80, 0, 0, 0 });
            this.u_port.ValueChanged += new System.EventHandler(this.u_port_ValueChanged);
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            resources.ApplyResources(this.u_file, "u_file");
            this.u_file.Name = "u_file";
            this.u_file.TextChanged += new System.EventHandler(this.u_file_TextChanged);
            resources.ApplyResources(this.u_browse, "u_browse");
            this.u_browse.Name = "u_browse";
            this.u_browse.UseVisualStyleBackColor = true;
            this.u_browse.Click += new System.EventHandler(this.u_browse_Click);
            resources.ApplyResources(this.u_remoteIcon, "u_remoteIcon");
            this.u_remoteIcon.Name = "u_remoteIcon";
            this.u_remoteIcon.TabStop = false;
            this.u_remoteLabel.AccessibleName = null;
            resources.ApplyResources(this.u_remoteLabel, "u_remoteLabel");
            this.u_remoteLabel.BackColor = System.Drawing.SystemColors.Control;
            this.u_remoteLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.u_remoteLabel.MultiLine = true;
            this.u_remoteLabel.Name = "u_remoteLabel";
            this.u_remoteLabel.TruncatedToolTipText = null;
            this.u_remoteLabel.UnTruncatedToolTipText = null;
            this.tLabel2.AccessibleName = null;
            resources.ApplyResources(this.tLabel2, "tLabel2");
            this.tLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.tLabel2.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
            this.tLabel2.MultiLine = true;
            this.tLabel2.Name = "tLabel2";
            this.tLabel2.TruncatedToolTipText = null;
            this.tLabel2.UnTruncatedToolTipText = null;
            base.AcceptButton = this.u_ok;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.CancelButton = this.u_cancel;
            base.Controls.Add(this.tLabel2);
            base.Controls.Add(this.u_remoteLabel);
            base.Controls.Add(this.u_remoteIcon);
            base.Controls.Add(this.u_browse);
            base.Controls.Add(this.u_file);
            base.Controls.Add(this.label3);
            base.Controls.Add(this.u_port);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.u_server);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.u_useHttp);
            base.Controls.Add(this.u_cancel);
            base.Controls.Add(this.u_ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CreateIcaFileDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.u_port)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.u_remoteIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
