/*
 * The final page of the wizard lets the user choose what happens to the selected collected logs.
 * They can be packed into a cab only, packed and uploaded with the command-line FTP client, or
 * packed and passed to an external program. OnPaint fills the controls once from the shared
 * PersistInfo and the parent wizard's support number. OnWizardFinish starts WorkerThread, which
 * marshals itself back onto the UI thread, checks the FTP settings, writes a makecab directive
 * file from SelectedLogs, runs makecab and then runs the chosen upload. On any failure the wizard
 * is re-enabled and stays open; on success the settings are written back to PersistInfo and the
 * wizard closes. m_cabFileName is set only in OnPaint and read by every later step, so the page
 * must have been painted before Finish.
 */
#region Using Directives

using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using System.IO;
using System.Security;

using Obrotro.CMI;
using Obrotro.CMI.CmiInterface;
using Obrotro.WinFormsControls.Wizard;
using Obrotro.CMI.CdfExtension.Dialog;

#endregion

namespace Obrotro.CMI.CdfExtension.Wizard.Page.PackageCollectedInfo
{
	/// <summary>
	/// Final page of the Package Collected Logs wizard gets input from the user to determine
	/// how to package and send the collected logs.
	/// </summary>
    public class PackageInfo_Finish : WizardPage
    {

		/// <summary>
		/// Appended to the support number to form the cab name; support number 12345 gives
		/// "12345.cab".
		/// </summary>
		private static string	m_cabExtension = ".cab";

		#region Private Control Variables

        private Label m_txtDescription;
        private Label m_txtUsername;
        private Label m_txtPassword;
        private RadioButton m_radioNativeFtp;
        private RadioButton m_radioFtpCommand;
        /// <summary>
        /// Guards the one-time load in OnPaint, so later repaints do not overwrite what the user
        /// has typed.
        /// </summary>
        private bool m_bInitialized = false;
		private System.Windows.Forms.Label m_txtRemotePath;
		/// <summary>
		/// A bare file name that is always combined with DataPath or used with DataPath as the
		/// working directory, never a full path.
		/// </summary>
		private string m_cabFileName;
		/// <summary>
		/// Full path of the FTP script written by LaunchNativeFTP, e.g. DataPath + "12345.txt".
		/// </summary>
		private string m_inputfile;
		private System.Windows.Forms.TextBox m_txtBxCabFile;
		private System.Windows.Forms.OpenFileDialog m_FileDialog;
		private System.Windows.Forms.Button m_bttnBrowse;
		private System.Windows.Forms.Label m_txtProgram;
		private System.Windows.Forms.TextBox m_txtBxProgram;
		private System.Windows.Forms.TextBox m_txtBxCommand;
		private System.Windows.Forms.Label m_txtCommand;
        private TextBox m_txtBxUsername;
        private TextBox m_txtBxPassword;
		private System.Windows.Forms.TextBox m_txtBxFTPPath;
        private RadioButton m_radioJustPackage;
        private Label label1;
        private Label label2;
        private System.ComponentModel.Container components = null;
		#endregion

		#region Public Methods

		/// <summary>
		/// InitializeComponent sets the native radio to checked before its CheckedChanged handler
		/// is attached, so the handler does not run here; that is why these two labels are disabled
		/// by hand.
		/// </summary>
		public PackageInfo_Finish()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Disable the ftp command box settings by default - Native is the default selected
			m_txtProgram.Enabled	= false;
			m_txtCommand.Enabled	= false;

			// Hook up the Button controls so that when they get focus, the default button is changed.
			// If removed, when the finish button is visible and the user moves focus to another button (help, back, or browse),
			// pressing ENTER then closes the wizard. This is bad because the wizard is still collecting information from the user.
			ButtonHandler.HookAllButtons( this );
			
			// Set the in page title/description

			this.PageTitle = Obrotro.CMI.CdfExtension.Resources.Localizer.Load(
				"CDF_PACKAGE_INFO_", "$PAGE3_TITLE");
			this.PageDescription = Obrotro.CMI.CdfExtension.Resources.Localizer.Load(
				"CDF_PACKAGE_INFO_", "$PAGE3_PAGE_DESC");
			this.PageStepDescription = Obrotro.CMI.CdfExtension.Resources.Localizer.Load(
				"CDF_PACKAGE_INFO_", "$PAGE3_STEP_DESC");

		}

		/// <summary>
		/// Releases the designer component container, if one was created, before the base page's
		/// own cleanup.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Public Event Handlers

		/// <summary>
		/// Loads the saved settings and the cab path on the first paint only. It casts ParentWizard
		/// to WizPackageCollectedInfo, so the page must already belong to that wizard, or the cast
		/// throws.
		/// </summary>
		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			
			if (!m_bInitialized)
			{
				m_bInitialized = true;

				PersistInfo	persistInfo = ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo;

				// Fill in any already saved Settings
				m_txtBxUsername.Text = persistInfo.FtpUser;
				m_txtBxFTPPath.Text  = persistInfo.FtpServerPath;
				m_txtBxProgram.Text  = persistInfo.FtpProgram;
				m_txtBxCommand.Text  = persistInfo.FtpParameters;

				// Select the radio button matching the saved FTP option
				if(persistInfo.FtpOption == FTPOption.UseNativeFTP)
					m_radioNativeFtp.Checked = true;
				else if(persistInfo.FtpOption == FTPOption.UseExternalFTP)
					m_radioFtpCommand.Checked = true;
				else
					m_radioJustPackage.Checked = true;

				// Retrieve the cab file name
				string localstr = ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo.DataPath;
				// DataPath is concatenated without a separator, so it must already end with one;
				// "C:\Data\" plus "12345.cab" gives "C:\Data\12345.cab".
				m_cabFileName = ((WizPackageCollectedInfo)ParentWizard).SupportNumber + m_cabExtension;
				// The quotes are for display only: the box is read-only, and later code rebuilds
				// the path from localstr and m_cabFileName instead of reading this text.
				string filepath = "\"" + localstr + m_cabFileName + "\"";
				m_txtBxCabFile.Text = filepath;
			}

			base.OnPaint (e);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Builds the controls with text and layout taken from resources. The native FTP radio
		/// starts checked, and the program and cab boxes are read-only, so only Browse and OnPaint
		/// fill them.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PackageInfo_Finish));
			this.m_txtDescription = new System.Windows.Forms.Label();
			this.m_txtProgram = new System.Windows.Forms.Label();
			this.m_txtBxProgram = new System.Windows.Forms.TextBox();
			this.m_txtBxUsername = new System.Windows.Forms.TextBox();
			this.m_txtUsername = new System.Windows.Forms.Label();
			this.m_txtBxPassword = new System.Windows.Forms.TextBox();
			this.m_txtPassword = new System.Windows.Forms.Label();
			this.m_radioNativeFtp = new System.Windows.Forms.RadioButton();
			this.m_radioFtpCommand = new System.Windows.Forms.RadioButton();
			this.m_txtBxFTPPath = new System.Windows.Forms.TextBox();
			this.m_txtRemotePath = new System.Windows.Forms.Label();
			this.m_txtBxCabFile = new System.Windows.Forms.TextBox();
			this.m_FileDialog = new System.Windows.Forms.OpenFileDialog();
			this.m_bttnBrowse = new System.Windows.Forms.Button();
			this.m_txtBxCommand = new System.Windows.Forms.TextBox();
			this.m_txtCommand = new System.Windows.Forms.Label();
			this.m_radioJustPackage = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_txtDescription
			// 
			resources.ApplyResources(this.m_txtDescription, "m_txtDescription");
			this.m_txtDescription.Name = "m_txtDescription";
			// 
			// m_txtProgram
			// 
			resources.ApplyResources(this.m_txtProgram, "m_txtProgram");
			this.m_txtProgram.Name = "m_txtProgram";
			// 
			// m_txtBxProgram
			// 
			resources.ApplyResources(this.m_txtBxProgram, "m_txtBxProgram");
			this.m_txtBxProgram.Name = "m_txtBxProgram";
			this.m_txtBxProgram.ReadOnly = true;
			// 
			// m_txtBxUsername
			// 
			resources.ApplyResources(this.m_txtBxUsername, "m_txtBxUsername");
			this.m_txtBxUsername.Name = "m_txtBxUsername";
			// 
			// m_txtUsername
			// 
			resources.ApplyResources(this.m_txtUsername, "m_txtUsername");
			this.m_txtUsername.Name = "m_txtUsername";
			// 
			// m_txtBxPassword
			// 
			resources.ApplyResources(this.m_txtBxPassword, "m_txtBxPassword");
			this.m_txtBxPassword.Name = "m_txtBxPassword";
			// 
			// m_txtPassword
			// 
			resources.ApplyResources(this.m_txtPassword, "m_txtPassword");
			this.m_txtPassword.Name = "m_txtPassword";
			// 
			// m_radioNativeFtp
			// 
			this.m_radioNativeFtp.Checked = true;
			resources.ApplyResources(this.m_radioNativeFtp, "m_radioNativeFtp");
			this.m_radioNativeFtp.Name = "m_radioNativeFtp";
			this.m_radioNativeFtp.TabStop = true;
			this.m_radioNativeFtp.CheckedChanged += new System.EventHandler(this.m_radioNativeFtp_CheckedChanged);
			// 
			// m_radioFtpCommand
			// 
			resources.ApplyResources(this.m_radioFtpCommand, "m_radioFtpCommand");
			this.m_radioFtpCommand.Name = "m_radioFtpCommand";
			this.m_radioFtpCommand.CheckedChanged += new System.EventHandler(this.m_radioFtpCommand_CheckedChanged);
			// 
			// m_txtBxFTPPath
			// 
			resources.ApplyResources(this.m_txtBxFTPPath, "m_txtBxFTPPath");
			this.m_txtBxFTPPath.Name = "m_txtBxFTPPath";
			// 
			// m_txtRemotePath
			// 
			resources.ApplyResources(this.m_txtRemotePath, "m_txtRemotePath");
			this.m_txtRemotePath.Name = "m_txtRemotePath";
			// 
			// m_txtBxCabFile
			// 
			resources.ApplyResources(this.m_txtBxCabFile, "m_txtBxCabFile");
			this.m_txtBxCabFile.Name = "m_txtBxCabFile";
			this.m_txtBxCabFile.ReadOnly = true;
			// 
			// m_FileDialog
			// 
			resources.ApplyResources(this.m_FileDialog, "m_FileDialog");
			// 
			// m_bttnBrowse
			// 
			resources.ApplyResources(this.m_bttnBrowse, "m_bttnBrowse");
			this.m_bttnBrowse.Name = "m_bttnBrowse";
			this.m_bttnBrowse.Click += new System.EventHandler(this.m_bttnBrowse_Click);
			// 
			// m_txtBxCommand
			// 
			resources.ApplyResources(this.m_txtBxCommand, "m_txtBxCommand");
			this.m_txtBxCommand.Name = "m_txtBxCommand";
			// 
			// m_txtCommand
			// 
			resources.ApplyResources(this.m_txtCommand, "m_txtCommand");
			this.m_txtCommand.Name = "m_txtCommand";
			// 
			// m_radioJustPackage
			// 
			resources.ApplyResources(this.m_radioJustPackage, "m_radioJustPackage");
			this.m_radioJustPackage.Name = "m_radioJustPackage";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// PackageInfo_Finish
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.m_radioJustPackage);
			this.Controls.Add(this.m_txtCommand);
			this.Controls.Add(this.m_txtBxCommand);
			this.Controls.Add(this.m_bttnBrowse);
			this.Controls.Add(this.m_txtBxCabFile);
			this.Controls.Add(this.m_txtRemotePath);
			this.Controls.Add(this.m_txtBxFTPPath);
			this.Controls.Add(this.m_radioNativeFtp);
			this.Controls.Add(this.m_txtBxPassword);
			this.Controls.Add(this.m_txtPassword);
			this.Controls.Add(this.m_txtBxProgram);
			this.Controls.Add(this.m_txtDescription);
			this.Controls.Add(this.m_txtProgram);
			this.Controls.Add(this.m_txtBxUsername);
			this.Controls.Add(this.m_txtUsername);
			this.Controls.Add(this.m_radioFtpCommand);
			this.Name = "PackageInfo_Finish";
			this.ParentSize = Obrotro.WinFormsControls.Wizard.WizardSize.Large;
			resources.ApplyResources(this, "$this");
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Enables the external-program controls only while that option is checked. The radios
		/// share one container and uncheck each other, so choosing another option fires this with
		/// Checked false and disables them.
		/// </summary>
		private void m_radioFtpCommand_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enableoptions		= m_radioFtpCommand.Checked;

			m_txtProgram.Enabled	= enableoptions;
			m_txtBxProgram.Enabled	= enableoptions;
			m_bttnBrowse.Enabled	= enableoptions;
			m_txtCommand.Enabled	= enableoptions;
			m_txtBxCommand.Enabled	= enableoptions;
		}

		/// <summary>
		/// Enables the username, password and remote-path controls only for native FTP. When "just
		/// package" is chosen, both this group and the program group end up disabled.
		/// </summary>
		private void m_radioNativeFtp_CheckedChanged(object sender, System.EventArgs e)
		{
			bool enableoptions		= m_radioNativeFtp.Checked;
			m_txtUsername.Enabled	= enableoptions;
			m_txtBxUsername.Enabled	= enableoptions;
			m_txtPassword.Enabled	= enableoptions;
			m_txtBxPassword.Enabled	= enableoptions;
			m_txtRemotePath.Enabled	= enableoptions;
			m_txtBxFTPPath.Enabled	= enableoptions;
		}

		/// <summary>
		/// WorkerThread()
		/// Summary: This routine does the actual work of creating the cab file. The wizard
		///  control is suspended because it is not recommended to manipulate controls from 
		///	 a different thread.
		///	Modified to make the OnWizardFinish event to be non-blocking if the cab file fails to create
		///	Modified to check for invalid connection settings before exit
		/// </summary>
		private void WorkerThread()
		{
			// Controls and dialogs are only touched on the thread that owns them
			if (InvokeRequired)
			{
				// Invoke runs this method synchronously on the UI thread, so the whole body,
				// including the message boxes and the FTP dialog, runs there while the worker
				// thread only waits.
				Invoke(new MethodInvoker(WorkerThread));
				return;
			}

			// Verify that all settings have been completed if the user wants to send the package	
			if(!m_radioJustPackage.Checked && !VerifyFTPSettings())
			{
				// Every failure path re-enables the wizard that OnWizardFinish disabled, so the
				// user can correct the input and press Finish again.
				ParentWizard.Enabled = true;
				return;
			}

			// Create the directive file
			string localstr = ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo.DataPath;
			// The directive file sits in DataPath beside the cab and shares its support-number
			// stem, e.g. "12345.ddf" next to "12345.cab".
			string ddfFilename = ((WizPackageCollectedInfo)ParentWizard).SupportNumber + ".ddf";
			string ddfFullPath = localstr + ddfFilename;
			
			if(!CreateCabDirectiveFile(ddfFullPath,m_cabFileName))
			{
				ParentWizard.Enabled = true;
				return;
			}
			
			// Run CreateCab
			
			// Search for the path to makecab.exe
			string CreateCabPath = FindMakeCab();
					
			// Setup process and arguments
			string arguments	  = "/F \"" + ddfFullPath + "\"";
			// /F makes makecab read its directives from the quoted ddf. The working directory is
			// DataPath because the directives put the cab in the current directory
			// (DiskDirectory1=.).
			ProcessStartInfo processInfo  = new ProcessStartInfo(CreateCabPath,arguments);
			processInfo.WindowStyle		  = ProcessWindowStyle.Hidden;
			processInfo.WorkingDirectory  = localstr;
			Process makeCab				  = new Process();
			makeCab.StartInfo		      = processInfo;
			
			// Run process
			try 
			{
				// Start throws when the executable cannot be launched; the path from FindMakeCab
				// is never checked before this point.
				makeCab.Start();
			}
			catch (Exception)
			{
				// Unable to find makecab.exe
				CtxMsgBox.ShowError(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_CABNOTFOUND");				
				ParentWizard.Enabled = true;
				return;
			}
			
			// Wait till exit
			makeCab.WaitForExit();
			
			// Check to see if the cab file exists
			if(!File.Exists(localstr + m_cabFileName))
			{
				// Unable to create cab file
				CtxMsgBox.ShowError(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_CABNOTFOUND");				
				ParentWizard.Enabled = true;
				return;
			}
						
			// delete temporary files
			File.Delete(localstr + "setup.rpt");
			File.Delete(localstr + "setup.inf");
			File.Delete(ddfFullPath);
						
			// Check to see if user wants to have native ftp, or an external cmd.
			if(m_radioNativeFtp.Checked)
				LaunchNativeFTP();
			else if(m_radioFtpCommand.Checked)
			{
				// Setup process and arguments
				arguments						= m_txtBxCommand.Text;
				// The program path is quoted so a path with spaces stays one file name. The
				// command box text is passed through unchanged as the arguments.
				string ftpProgram				= "\"" + m_txtBxProgram.Text + "\"";
				processInfo						= new ProcessStartInfo(ftpProgram,arguments);
				processInfo.WorkingDirectory	= localstr;
				makeCab							= new Process();
				makeCab.StartInfo				= processInfo;
				
				// Run process
				try
				{
					// The external program is started without waiting, and the wizard closes
					// straight after.
					makeCab.Start();
				}
				catch (Exception)
				{
					CtxMsgBox.ShowWarning(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_FTPCOMMAND");
					ParentWizard.Enabled = true;
					return;
				}
			}

			// Save FTPSettings if user wants to.
			SaveFTPSettings();

			// quit the application
			ParentWizard.Close();

		}

		/// <summary>
		/// Function name: CreateCabDirectiveFile
		/// Inputs: filepath, the full path to where the directive file should be stored
		///			cabFileName, the cab file name that the user gave as the support number
		/// Returns: bool, if function succeeded
		/// 
		/// Summary: creates a string representing the ddf required to make the cab file
		/// </summary>
		private bool CreateCabDirectiveFile(string filePath, string cabFileName)
		{
			// Create input to a file
			FileInfo fi;
			StreamWriter w;

			// Only IO, security and access exceptions are caught. Each one shows the same message
			// naming the ddf path and makes the method return false.
			try
			{
				fi = new System.IO.FileInfo(filePath);
				// The data folder is made by the collect wizard; packaging before any collection makes it here.
				fi.Directory.Create();
				if (fi.Exists) 
				{
					fi.Delete();
				}
				// fi.Create() opens a new empty file; Encoding.Default is used instead of a UTF-8
				// encoding that writes a byte-order mark.
				w = new StreamWriter(fi.Create(), Encoding.Default);

				// Write headers to the file
				w.WriteLine(".Set CabinetNameTemplate="+ cabFileName);
				w.WriteLine(".Set CompressionType=MSZIP");
				w.WriteLine(".Set UniqueFiles=\"ON\"");
				w.WriteLine(".Set Cabinet=on");
				w.WriteLine(".Set DiskDirectory1=.");
				// Setting MaxDiskSize and DiskFileCountMax to 0 lifts the size and count limits,
				// so every log goes into the single cabinet named by CabinetNameTemplate.
				w.WriteLine(".Set MaxDiskSize=0");
				w.WriteLine(".Set DiskFileCountMax=0");		

				// Iterate through SelectedLogs and output the file settings required.
				IDictionaryEnumerator myEnumerator = ((WizPackageCollectedInfo)ParentWizard).SelectedLogs.GetEnumerator();

				String strInternalLogname, strFullpath;
				// An empty SelectedLogs still yields a directive file holding only the header
				// lines.
				while ( myEnumerator.MoveNext() )
				{
					// myEnumerator.Key; stores the internal name for the log file
					LogFile myLog = (LogFile)myEnumerator.Value;
					
					// myLog.ServerName; stores the server name this log was created on.

					// Create the full path to the log file and the local name
					strFullpath = "\"" + myLog.LogFileFullName + "\" ";
					// Each line names the source path and then the name inside the cab. Server
					// SRV1 and log trace.log give "SRV1_%_trace.log", so logs with the same file
					// name from different servers get different names.
					strInternalLogname = "\"" + myLog.ServerName + "_%_" + myLog.LogFileName+ "\"";

					w.WriteLine( strFullpath + strInternalLogname );
				}


				// Dump file , close file, then our work is done!
				w.Close();
			}
			catch (System.IO.IOException)
			{
				CtxMsgBox.ShowError(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_DIRSECURITY", filePath);
				return false;
			}
			catch (System.Security.SecurityException) 
			{
				CtxMsgBox.ShowError(this, "CDF_PACKAGE_INFO_","$PAGE3_ERROR_DIRSECURITY" ,filePath);				
				return false ;
			}
			catch (System.UnauthorizedAccessException) 
			{
				CtxMsgBox.ShowError(this,  "CDF_PACKAGE_INFO_" ,"$PAGE3_ERROR_DIRSECURITY" ,filePath );				
				return false;
			}

			return true;
		}
		
		/// <summary>
		/// Function name: VerifyFTPSettings
		/// Inputs: 
		/// Returns: bool, if function succeeded
		/// 
		/// Summary: verifies if the user has indicated all the fields to send the package, or
		/// if the user wants the launch the editor to enter new settings.
		/// </summary>
		private bool VerifyFTPSettings()
		{			
			PersistInfo	persistInfo = ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo;

			bool    invalidsettings = false;
			bool    gotvalidsettings = false;
			FTPDialog ftpdialog = null;
			
			// Repeats while the server or port is empty. If the user agrees, the FTP dialog edits
			// persistInfo and the check runs again. If the user declines, the loop ends with
			// invalidsettings false. When both fields are filled, it ends with invalidsettings
			// true, so that flag means the settings are usable.
			do
			{
				// Check to see if the basic required settings have been filled in (server address, and server port)
				if(persistInfo.FtpServer == null || persistInfo.FtpServer.Length==0 || persistInfo.FtpPort == null || persistInfo.FtpPort.Length==0)
				{
					if(CtxMsgBox.AskQuestion(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_FTPSERVER" , "$PAGE3_ERROR_FTPSERVER_TITLE" ) ==true )
					{
						// Show the FTP Dialog
						if(ftpdialog == null)
							ftpdialog = new FTPDialog(persistInfo);

						// One dialog instance is reused on each pass, and its result is ignored.
						// Only persistInfo is re-checked, so cancelling with the fields still
						// empty asks the question again.
						ftpdialog.ShowDialog(this);
					}
					else
					{
						gotvalidsettings=true;
						invalidsettings=false;
					}
				}
				else
				{
					// Valid settings have been setup
					gotvalidsettings=true;
					invalidsettings=true;
				}				
			}
			while(!gotvalidsettings);
			
			// False here only when the user declined to enter the server settings.
			if(!invalidsettings)
				return false;


			// Next Case
			// Check to see if the user has at the minimum supplied a username/password if the user is using native FTP(no program specified)			
			if(m_radioNativeFtp.Checked)
			{
				// Native FTP requires only a username; the password may be empty.
				if(m_txtBxUsername.Text.Length == 0)
				{
					CtxMsgBox.ShowWarning(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_FTPUSERNAME");		
					return false;
				}
			}
			else 
			{
				// Check to see if the program file to execute exists
				if(m_txtBxProgram.Text.Length == 0)
				{					
					// Only emptiness is checked; a program that cannot be started is reported
					// later, when Start throws in WorkerThread.
					CtxMsgBox.ShowWarning(this, "CDF_PACKAGE_INFO_", "$PAGE3_ERROR_FTPCOMMAND");				
					return false;
				}
			}

			return true;
		}
		
		/// <summary>
		/// Function name: SaveFTPSettings
		/// Inputs: 
		/// 
		/// Summary: saves FTP settings so that the next time the user tries to
		/// package the logs, all the settings used by the user will be retrieved.
		/// </summary>
		private void SaveFTPSettings()
		{
			// Put settings back for next time user wants to use it
			// Settings are already saved and are just overwritten here.
			PersistInfo	persistInfo = ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo;

			// User, path, program, parameters and the chosen option go back into the shared
			// PersistInfo that OnPaint reads to fill the page; the password is not among them.
			persistInfo.FtpUser			= m_txtBxUsername.Text;
			persistInfo.FtpServerPath	= m_txtBxFTPPath.Text;
			persistInfo.FtpProgram		= m_txtBxProgram.Text;
			persistInfo.FtpParameters	= m_txtBxCommand.Text;
			
			if (m_radioNativeFtp.Checked) 
				persistInfo.FtpOption = FTPOption.UseNativeFTP;
			else if(m_radioFtpCommand.Checked)
				persistInfo.FtpOption = FTPOption.UseExternalFTP;
			else 
				persistInfo.FtpOption = FTPOption.NoFTP;
		}
		
		/// <summary>
		/// Function name: m_bttnBrowse_Click
		/// Inputs: 
		/// 
		/// Summary: activates the browse user interface to let the user search the path
		/// to their command line ftp program. (such as wftpclnt.exe, which is a Windows FTP Client
		/// </summary>
		private void m_bttnBrowse_Click(object sender, System.EventArgs e)
		{
			// Execute file selection dialog box 
			m_FileDialog.ShowDialog(this);

			// Retrieve FileName
			m_txtBxProgram.Text = m_FileDialog.FileName;
		}
		
		/// <summary>
		/// Function name: LaunchNativeFTP
		/// Inputs: 
		/// 
		/// Summary: Launches the command line ftp client through a generated cmd file and
		/// passes all the inputted ftp options to send the cab file to the support ftp
		/// server. This routine also generates a temporary input file to automate
		/// this process. (the ftp commands are written to this input file.)
		/// </summary>
		private void LaunchNativeFTP()
		{
			// Retrieve the data path where the ddf file is currently
			PersistInfo	persistInfo		= ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo;
			string		DataPath		= ((WizPackageCollectedInfo)ParentWizard).CdfExtension.PersistInfo.DataPath;						

			// Build input lines for the Ftp command line session
			m_inputfile = DataPath + ((WizPackageCollectedInfo)ParentWizard).SupportNumber + ".txt";
			FileInfo fileInput = new System.IO.FileInfo(m_inputfile);
			StreamWriter stream = fileInput.CreateText();	

			// ftp.exe reads this script through -s: one line at a time: the open command, then the
			// username and password lines as replies to the login prompts, then binary mode for
			// the cab.
			stream.WriteLine("open " + persistInfo.FtpServer + " " + persistInfo.FtpPort);
			stream.WriteLine( m_txtBxUsername.Text );
			// An empty line is written when no password is given, so the password prompt is still
			// answered.
			stream.WriteLine( ( m_txtBxPassword.Text.Length != 0? m_txtBxPassword.Text : "" )  );			
			stream.WriteLine("binary");
			
			if(m_txtBxFTPPath.Text.Length != 0 )
			{
				// Each segment of the remote path is created and entered in turn. "logs\case1/"
				// splits into logs and case1, giving mkdir logs, cd logs, mkdir case1, cd case1.
				char [] delimiterChars = {'\\', '/'};
				String[] strFolder = m_txtBxFTPPath.Text.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
				for( int pos =0;pos < strFolder.Length; pos++  )
				{
					stream.WriteLine("mkdir " + strFolder[pos]);
					stream.WriteLine("cd " + strFolder[pos]);
				}
			}
			
			// put uses the bare cab name, which resolves because the script runs with DataPath as
			// its working directory.
			stream.WriteLine("put " + m_cabFileName);
			stream.WriteLine("close");
			stream.WriteLine("bye");			
			stream.Close();
			
			// Create cmd file
			string cmdfile				 =  DataPath + ((WizPackageCollectedInfo)ParentWizard).SupportNumber + ".cmd";
			FileInfo cmdFileInput		 = new System.IO.FileInfo(cmdfile);
			StreamWriter cmdStream		 = cmdFileInput.CreateText();

			// The script is named by its bare file name, relying on DataPath as the working
			// directory. After ftp exits, the batch pauses so the user can read the session
			// output, then deletes the script, the cab and the batch file itself.
			cmdStream.WriteLine("ftp.exe -s:" + fileInput.Name );
			cmdStream.WriteLine("@echo off" );
			cmdStream.WriteLine("pause");	
			cmdStream.WriteLine("del " + fileInput.Name );	
			cmdStream.WriteLine("del " + m_cabFileName );	
			cmdStream.WriteLine("del " + ((WizPackageCollectedInfo)ParentWizard).SupportNumber + ".cmd");	
			cmdStream.WriteLine("echo on" );	
			cmdStream.Close();
						
			// Run the cmd file
			ProcessStartInfo processInfo  = new ProcessStartInfo(cmdfile);
			processInfo.WorkingDirectory  = DataPath;
			// The cmd file is started without going through the shell, and the method returns
			// without waiting; WorkerThread then saves the settings and closes the wizard.
			processInfo.UseShellExecute = false;
			Process makeCab				  = new Process();
			makeCab.StartInfo		      = processInfo;	
			
			// Run cmd process
			makeCab.Start();

		}

		#endregion
		
		#region Wizard Event Handlers

		/// <summary>
		/// Returns false so the wizard stays open; WorkerThread later closes it on success or
		/// re-enables it on failure. The worker Invokes straight back onto this UI thread, so its
		/// body cannot run until this handler returns and the wizard is already disabled.
		/// </summary>
		public override bool OnWizardFinish()
		{
			// All validations passed, perform "Finish"
			
			// Start WorkerThread() to do hard work of cab file creation
			Thread worker = new Thread(new ThreadStart(this.WorkerThread));		
			worker.Start();

			// Disable until the above function completes
			ParentWizard.Enabled=false;

			return false;	// Suspend control to other thread, do not allow wizard to complete

		}
		#endregion

		/// <summary>
		/// Prefers makecab.exe in the system folder and otherwise falls back to the copy beside
		/// this assembly. The fallback is returned without checking that it exists.
		/// </summary>
		private string FindMakeCab()
		{
			string CreateCabPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.System);
			CreateCabPath += "\\makecab.exe";

			if(!File.Exists(CreateCabPath))
			{
				// Beside the extension, in the folder its location names whatever separator the system uses.
				CreateCabPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "makecab.exe");
			}
			return CreateCabPath;
		}

		/// <summary>
		/// Runs the base handling first, then shows the extension's help with no specific topic.
		/// </summary>
		protected override void OnHelpRequested(HelpEventArgs hevent)
		{
			base.OnHelpRequested (hevent);
			CdfExtension.Framework.ShowHelp( null );
		}

	}
}
