/*
 * Supports packaging of collected data. LogFile describes one file produced by a collection run,
 * and FTPDialog edits the FTP server and port held in PersistInfo. LogFile takes the server name
 * from the file's parent directory. For .log files, it also takes the script name from the part
 * before .log and parses that script again with ScriptFile to get its localized display name and
 * description. FTPDialog copies the stored values into its text boxes, validates them on OK, and
 * writes them back only when both pass.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Security.Principal;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security;

using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.Resources;
using Obrotro.CMI.CdfExtension.Dialog;
using Obrotro.CMI.CmiInterface;

using CdfSvcLib;

namespace Obrotro.CMI.CdfExtension.Wizard.Page.PackageCollectedInfo
{
    public class LogFile
    {
        private IWin32Window m_parent;
        private string m_logFile;
        private string m_fullLogPath;
        private string m_scriptFileName;
        private string m_description;
        private string m_displayName;
        private string m_server;

        /// <summary>
        /// All parsing happens during construction; parent is used only as the owner of error
        /// boxes.
        /// </summary>
        public LogFile(IWin32Window parent, FileInfo file)
        {
            m_parent = parent;
            m_fullLogPath = file.FullName;

            m_logFile = file.Name;
            parse();
        }

        /// <summary>
        /// Example: ...\srv1\disk.vbs.log gives the script name disk.vbs, a display name and
        /// description from that script, and the server srv1.
        /// </summary>
        private void parse()
        {
            String logFileDelim = ".log";
            int idx = m_logFile.IndexOf(logFileDelim);

            /// Check for event trace logs
            /// 
            if (idx == -1)
            {
                // File names without .log are treated as event trace logs and skip the script
                // lookup.
                parseEtl();
                return;
            }
            
            /// The text file name is contained before the logFileDelim
            /// <textfile>.log
            /// 
            m_scriptFileName = m_logFile.Substring(0, idx);

            //
            // Read the script file for its display name and description
            //

            //
            // Check the product.ini for the default language the product is currently being run in
            //
            String productLanguage = Localizer.Load("CDF_PRODUCT_", "$LANGUAGE");
            Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo.ScriptFile.Language language;
            if (productLanguage == null) {
                language = Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo.ScriptFile.Language.en;
            } else {
                Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo.ScriptFile.GetLanguageFromString(productLanguage, out language);
            }

            String scriptPath = WizCollectSystemInfo.GetScriptFilePath();
            try {

                DirectoryInfo scriptDir = new DirectoryInfo(scriptPath);
                if (scriptDir.Exists) {
                    // The script name is used as the search pattern, so normally only the script
                    // with that exact name is found. If none is found, DisplayName and Description
                    // stay null and no error is shown.
                    FileInfo[] files = scriptDir.GetFiles(m_scriptFileName);

                    // Only one file should be found, as the text file and the script file
                    // have the same file name, except for the file extension that they 
                    // belong to, ".vbs" ".txt"
                    foreach (FileInfo fileInfo in files) {
                        Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo.ScriptFile scriptFile = new Obrotro.CMI.CdfExtension.Wizard.Page.CollectSysInfo.ScriptFile(fileInfo, language);
                        if (scriptFile.ParseFile()) {
                            m_displayName = scriptFile.ToString();
                            m_description = scriptFile.GetDescription();
                        } else {
                            // In the case that there isn't a comment inside of the script file
                            //    which explains what it does.  We can exist gracefully and do not
                            //    populate a tasks into to the checkbox list.
                            CtxMsgBox.ShowError(m_parent,
                                "CDF_COLLECT_INFO_", "$PAGE1_ERROR_SCRIPTFILE",
                                scriptFile.FileName);
                        }
                    }
                } else {
                    CtxMsgBox.ShowError(m_parent,
                        "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRNOTFOUND",
                        scriptPath );
                }

            } catch (SecurityException) {
                CtxMsgBox.ShowError(m_parent,
                    "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRSECURITY",
                    scriptPath );
            } catch (PathTooLongException) {
                CtxMsgBox.ShowError(m_parent,
                    "CDF_COLLECT_INFO_", "$PAGE1_ERROR_DIRNAMETOOLONG",
                    scriptPath );
            }

            //
            // Read the full log path to find the server
            //
            int pathLength = m_fullLogPath.Length;
            // Cuts at the last backslash to drop the file name, then keeps the text after the
            // remaining last backslash: ...\srv1\disk.vbs.log becomes ...\srv1, which becomes
            // srv1. This matches the per-server subdirectories created under the data path.
            int pos = m_fullLogPath.LastIndexOf("\\");
            m_server = m_fullLogPath.Remove(pos, pathLength - pos);
            m_server = m_server.Remove(0, m_server.LastIndexOf("\\") + 1);

        }

        /// <summary>
        /// For trace logs the name is cut before the first .et, so trace.etl gives trace. Display
        /// name and description stay null.
        /// </summary>
        private void parseEtl() {
            String etlFileDelim = ".et";
            int idx = m_logFile.IndexOf(etlFileDelim);

            /// The text file name is contained before the etlFileDelim
            /// 
            m_scriptFileName = m_logFile.Substring(0, idx);

            //
            // Read the full log path to find the server
            //
            int pathLength = m_fullLogPath.Length;
            int pos = m_fullLogPath.LastIndexOf("\\");
            m_server = m_fullLogPath.Remove(pos, pathLength - pos);
            m_server = m_server.Remove(0, m_server.LastIndexOf("\\") + 1);
        }

        public string LogFileFullName {
            get { return m_fullLogPath; }
        }

        public string LogFileName {
            get {  return m_logFile; }
        }

        public string ScriptFileName {
            get { return m_scriptFileName; }
        }

        public string Description {
            get { return m_description; }
        }

        public string DisplayName {
            get { return m_displayName; }
        }

        public string ServerName {
            get { return m_server; }
        }
    }

	
	/////////////////////////////////////////////////////////////
	//
	// FTPDialog
	//
	/////////////////////////////////////////////////////////////
	public class FTPDialog : System.Windows.Forms.Form {
		private System.Windows.Forms.Button m_bttnOk;
		private System.Windows.Forms.Button m_bttnCancel;

		/// <summary>
		/// Settings object edited in place; it is written only by a successful OK.
		/// </summary>
		private PersistInfo m_data;
		private System.Windows.Forms.Label m_txtServer;
		private System.Windows.Forms.TextBox m_txtBxServer;
		private System.Windows.Forms.Label m_txtPort;
		private System.Windows.Forms.TextBox m_txtBxPort;
		private System.ComponentModel.Container components;


        /// <summary>
        /// Private, so callers outside the class must supply a PersistInfo through the internal
        /// constructor.
        /// </summary>
        private FTPDialog()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // set up our group of buttons that act as a radio buttonset
            ButtonBase[] buttons = { m_bttnOk, m_bttnCancel };
            ButtonHandler.CreateButtonGroup(buttons);
        }

		internal FTPDialog(PersistInfo data) : this() {
			m_data = data;
			m_txtBxServer.Text = m_data.FtpServer;			
			m_txtBxPort.Text = m_data.FtpPort;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FTPDialog));
			this.m_bttnOk = new System.Windows.Forms.Button();
			this.m_bttnCancel = new System.Windows.Forms.Button();
			this.m_txtServer = new System.Windows.Forms.Label();
			this.m_txtBxServer = new System.Windows.Forms.TextBox();
			this.m_txtPort = new System.Windows.Forms.Label();
			this.m_txtBxPort = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// m_bttnOk
			// 
			resources.ApplyResources(this.m_bttnOk, "m_bttnOk");
			this.m_bttnOk.Name = "m_bttnOk";
			this.m_bttnOk.Click += new System.EventHandler(this.m_bttnOk_Click);
			// 
			// m_bttnCancel
			// 
			this.m_bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.m_bttnCancel, "m_bttnCancel");
			this.m_bttnCancel.Name = "m_bttnCancel";
			// 
			// m_txtServer
			// 
			resources.ApplyResources(this.m_txtServer, "m_txtServer");
			this.m_txtServer.Name = "m_txtServer";
			// 
			// m_txtBxServer
			// 
			resources.ApplyResources(this.m_txtBxServer, "m_txtBxServer");
			this.m_txtBxServer.Name = "m_txtBxServer";
			// 
			// m_txtPort
			// 
			resources.ApplyResources(this.m_txtPort, "m_txtPort");
			this.m_txtPort.Name = "m_txtPort";
			// 
			// m_txtBxPort
			// 
			resources.ApplyResources(this.m_txtBxPort, "m_txtBxPort");
			this.m_txtBxPort.Name = "m_txtBxPort";
			// 
			// FTPDialog
			// 
			this.AcceptButton = this.m_bttnOk;
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.m_bttnCancel;
			this.Controls.Add(this.m_txtServer);
			this.Controls.Add(this.m_txtBxServer);
			this.Controls.Add(this.m_txtBxPort);
			this.Controls.Add(this.m_txtPort);
			this.Controls.Add(this.m_bttnCancel);
			this.Controls.Add(this.m_bttnOk);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FTPDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(FTPDialog_HelpRequested);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


		/// <summary>
		/// A failed check shows a warning and returns, keeping the dialog open. On success the text
		/// is stored as typed and the dialog closes. Cancel closes through its DialogResult without
		/// touching m_data.
		/// </summary>
		private void m_bttnOk_Click(object sender, System.EventArgs e) {
			if( !m_txtBxServerIsValid()) {
				CtxMsgBox.ShowWarning(this, "CDF_PACKAGE_INFO_", "$FTPDIALOG_ERROR_SERVER" );
				return;
			}

			if( !m_txtBxPortIsValid()) {
				CtxMsgBox.ShowWarning(this, "CDF_PACKAGE_INFO_", "$FTPDIALOG_ERROR_PORT" );
				return;
			}

			m_data.FtpServer = m_txtBxServer.Text;
			m_data.FtpPort = m_txtBxPort.Text;

			Close();
		}

		private bool m_txtBxServerIsValid() {
			if( m_txtBxServer.Text.Length == 0) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// The port must parse as a decimal Int32 no larger than 65535. Non-numeric or overflowing
		/// text makes Convert.ToInt32 throw, which counts as invalid. Example: 70000 is rejected
		/// and 21 is accepted.
		/// </summary>
		private bool m_txtBxPortIsValid() {
			if( m_txtBxPort.Text.Length == 0) {
				return false;
			}

			try {
				int port = Convert.ToInt32(m_txtBxPort.Text, 10);
				if( port > 65535)
					return false;
			} catch( Exception ) {
				return false;
			}

			return true;
		}

        private void FTPDialog_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            CdfExtension.Framework.ShowHelp(null);
        }

	}
}
